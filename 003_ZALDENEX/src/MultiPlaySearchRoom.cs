/*
 * Declares an empty class with no fields, methods or behavior.
 */
using UnityEngine;

using ZALDENEX.Net;

public class MultiPlaySearchRoom
{

}
