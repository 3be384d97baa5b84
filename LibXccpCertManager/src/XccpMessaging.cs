/*
 * Sends XCCP messages, unsigned or signed with the cached PKCS#12 store, to a host and port that
 * default to the values XccpCertManager reads from configuration.
 */
using ATrust.Logging;
using ATrust.Xccp;
using LibXccpCertManager;
using System;

namespace LibXccpCertManager {
public class XccpMessaging {
	public static string Host { get; set; }
	public static int Port { get; set; }
	private XCCP xccp;

	/// <summary>
	/// Overwrites the static Host and Port on every call; an empty host or zero port takes the
	/// configured value.
	/// </summary>
	private static XCCP getXccp(string strHost, int iPort) {
		Host = strHost;
		Port = iPort;
		string server;
		int port;

		XccpCertManager.getXccpServer(out server, out port);
		if (Host == "")
			Host = server;
		if (Port == 0)
			Port = port;

		return new XCCP(Host, Port);
	}

	public static String sendUnsigned(string msg, string strHost = "", int iPort = 0) {
		XCCP com = getXccp(strHost, iPort);

		return com.SendUnsigned(msg);
	}

	public static String sendSigned(string msg, string strHost = "", int iPort = 0) {
		XCCP com = getXccp(strHost, iPort);
		Org.BouncyCastle.Pkcs.Pkcs12Store cert = XccpCertManager.getCertBC();

		return com.SendSignedBC(msg, cert, false);
	}
}
}
