/*
 * Unity component class that declares no fields or methods of its own.
 */
using UnityEngine;

public class PSP2SystemDialog : MonoBehaviour
{
}
