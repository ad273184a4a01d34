/*
 * Declares a class that uses the ZALDENEX.Net namespace but has no members.
 */
using ZALDENEX.Net;

public class ZALDENEXWebAPISocialMedia
{

}
