/*
 * Holds a login server address. SetIP and SetURL each also set m_useURL to mark which field
 * applies.
 */
using System;

public class LoginServerInfo
{
    public string m_url;
    public string m_ip;
    public bool m_useURL;
    public int m_port = (int)ServerPort.LOGIN_PORT;

    public void SetIP(String ip)
    {
        this.m_ip = ip;
        this.m_useURL = false;
    }

    public void SetURL(String url)
    {
        this.m_url = url;
        this.m_useURL = true;
    }
}
