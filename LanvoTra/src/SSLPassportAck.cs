/*
 * Holds a success flag, an integer result number and a string.
 */
using UnityEngine;

public  class SSLPassportAck
{
	public bool result { get ;set ; }
	public int resultNo { get ;set ; }
	public string st { get ;set ; }
}
