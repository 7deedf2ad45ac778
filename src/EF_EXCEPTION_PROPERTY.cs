/*
 * Exception that keeps a caller-supplied string in a public field instead of passing it to the
 * base Message.
 */
using UnityEngine;
using System;

public class EF_EXCEPTION_PROPERTY : System.Exception
{
    public string str = string.Empty;
    public EF_EXCEPTION_PROPERTY (string s)
    {
		str = s;
	}	
}
