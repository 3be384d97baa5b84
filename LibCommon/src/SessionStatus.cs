/*
 * Maps numeric progress and error codes to German user-facing texts. Two enums define the codes,
 * two static read-only dictionaries hold one text per code, and the lookup methods return that
 * text or a fallback that names the code. intToErrCode uses the error dictionary, not the enum
 * itself, to decide whether a raw number is known. The dictionaries are built once when the type
 * initializes and are only read afterward, so lookups share no mutable state.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;

namespace LibCommon
{
	/// <summary>
	/// Progress steps, numbered from 10000, above every error code; declaration order is not the
	/// step order, and values jump from 10019 to 10050.
	/// </summary>
	public enum eStatusMessage
	{
		/// <summary>
		/// Text: query of the central residence register.
		/// </summary>
		statusZMR = 10000,
		statusConfirmContract = 10001,
		/// <summary>
		/// statusIssueCertificates and statusCertificatesIssued map to nearly identical texts
		/// meaning that certificates are being issued.
		/// </summary>
		statusIssueCertificates = 10002,
		statusReadCardData = 10003,
		statusReadSigKey = 10004,
		statusPrepareWriteSigCert = 10005,
		statusSigCertWritten = 10006,
		/// <summary>
		/// The unsuffixed EncCert steps cover the secrecy certificate together with the identity
		/// link; the "2" variants cover the certificate alone, and the Infb steps the identity link
		/// alone.
		/// </summary>
		statusPrepareWriteEncCert = 10007,
		statusEncCertWritten = 10008,
		statusActivatePins = 10009,
		statusFinalizeContract = 10010,
		statusGenerateEncKey = 10011,
		statusCreateContract = 10012,
		statusCertificatesIssued = 10013,
		statusPrepareWriteInfb = 10014,
		statusWrittenInfb = 10015,
		statusPrepareWriteEncCert2 = 10016,
		statusEncCertWritten2 = 10017,
		statusArchiveRegData = 10018,
		statusCheckContractData = 10019,
		/// <summary>
		/// Numbers between 10020 and 10049 are undefined; casting one and passing it to statusMsg
		/// yields the "Unbekannter Status" fallback.
		/// </summary>
		statusCreateEidKey = 10050,
	}

	/// <summary>
	/// Error codes: ok is 0 and maps to an empty text; the rest lie at 1000, in 4000 to 4073, and
	/// in a 6230 to 6277 block, declared partly out of numeric order.
	/// </summary>
	public enum eErrorMessage
	{
		ok = 0,
		/// <summary>
		/// err1000 is the value intToErrCode returns for any undefined number; its text means that
		/// a general error occurred.
		/// </summary>
		err1000 = 1000,
		errGenSession = 4000,
		errBKU = 4001,
		errUnsupportedCard = 4002,
		errLoadSession = 4003,
		errBKUResponse = 4004,
		errGenCardToken = 4005,
		/// <summary>
		/// errGeneral has a similar text but is a separate code and is never produced by the
		/// intToErrCode fallback.
		/// </summary>
		errGeneral = 4006,
		errCreateCard = 4007,
		errReadSigPubKey = 4008,
		errCardVersion = 4009,
		errParseCinCsn = 4010,
		errWrongDataForCard = 4011,
		errNoSession = 4012,
		errActivationStatus = 4013,
		/// <summary>
		/// errZMR and errZMR2 are generic register query failures; errZMR3 means several persons
		/// were found for name and birth date, errZMR4 that none was found.
		/// </summary>
		errZMR = 4014,
		errZMR2 = 4015,
		errZMR3 = 4016,
		errZMR4 = 4017,
		errCheckContractData = 4018,
		errSaveSession = 4019,
		errTransferContract = 4020,
		errSaveContract = 4021,
		errPrepareContract = 4022,
		errAcceptContract = 4023,
		errPrint = 4024,
		errAcceptTerms = 4025,
		errIssueCerts = 4026,
		errPrepareSigCert = 4027,
		errWriteSigCert = 4028,
		errSecureMessagingEnc = 4029,
		errWriteEncCert = 4030,
		errWriteCert = 4031,
		errActivatePIN = 4032,
		errFinalize = 4033,
		errQueryPinStatus = 4034,
		errUnknownBKU = 4035,
		/// <summary>
		/// Members named only by number carry their meaning solely in their dictionary text, so
		/// read errorDict before reusing one.
		/// </summary>
		err4036 = 4036, // Ungültige eCard
		errSelfActivationCIN = 4037, // Bei Selbstersatzkartenaktivierung muss die CIN der Authentifizierungskarte gelich wie bei der zu aktivierenden Karte sein!
		errActivationMethod = 4038, // Die Karte passt nicht zur Aktivierungsmethode
		errMinimumAge = 4039, //Für die Aktivierung zur Bürgerkarte ist ein Mindestalter von 14 Jahre Vorrausetzung.
		/// <summary>
		/// err4040 to err4044 each report one identification field that differs from the card data:
		/// social insurance number, card sequence number, last name, first name, birth date;
		/// err4045 means the comparison itself failed.
		/// </summary>
		err4040 = 4040,
		err4041 = 4041,
		err4042 = 4042,
		err4043 = 4043,
		err4044 = 4044,
		err4045 = 4045,
		errCreateContract = 4046,
		errWriteInfb = 4047,
		errReadEncPubKey = 4048,
		errOrderRsa = 4049,
		errPrepareRsa = 4050,
		errCardNotProduced = 4051, // Noch nicht produziert
		errCardStatusInvalid = 4052, // Kartenstatus ungültig
		errAcceptPinInfo = 4053, // Bitte akzeptieren Sie die PIN Information
		errArchiveRegData = 4054,
		errCardAlreadyActivated = 4055,
		err4056 = 4056, // Karte nicht gültig gemäß Ausgabedatum
		errCheckContractData2 = 4057,
		errMissingData = 4058,
		/// <summary>
		/// The dictionary text of err4059 concerns the third card generation, while err4056
		/// concerns the second, despite the identical trailing comments.
		/// </summary>
		err4059 = 4059, // Karte nicht gültig gemäß Ausgabedatum
		/// <summary>
		/// err6230 and err6231 report that the secrecy or signature PIN is already set; err6273 a
		/// failed card status query; err6274 to err6276 online service faults; err6277 a card not
		/// suitable for activation.
		/// </summary>
		err6230 = 6230,
		err6231 = 6231,
		err6273 = 6273,
		err6274 = 6274,
		err6275 = 6275,
		err6276 = 6276,
		err6277 = 6277,
		/// <summary>
		/// These values sit numerically between err4059 and the 62xx block although declared last;
		/// 4060 to 4069 stay undefined.
		/// </summary>
		errCreateSmChannel = 4070,
		errReadCardData = 4071,
		errWriteCardData = 4072,
		errServer = 4073,
	}

	/// <summary>
	/// Stateless static lookup class; callers use it directly or through StatusMessages.
	/// </summary>
	public class SessionStatus
	{
		/// <summary>
		/// Holds one entry for each eStatusMessage member, so the fallback only appears for casts
		/// of other integers; a duplicate key in this initializer throws during type initialization
		/// and makes every member of the class unusable.
		/// </summary>
		private static readonly Dictionary<eStatusMessage, string> statusDict =
			new Dictionary<eStatusMessage, string>
			{
				{ eStatusMessage.statusZMR, "Abfrage beim Zentralen Melderegister" },
				{ eStatusMessage.statusConfirmContract, "Prüfen der Vertragsdaten" },
				{ eStatusMessage.statusCertificatesIssued, "Zertifkate werden ausgestellt" },
				{ eStatusMessage.statusReadCardData, "Auslesen der Kartendaten" },
				{ eStatusMessage.statusReadSigKey, "Auslesen des Signaturschlüssel" },
				{ eStatusMessage.statusPrepareWriteSigCert, "Vorbereiten zum Schreiben des Signaturzertifikates" },
				{ eStatusMessage.statusSigCertWritten, "Signaturzertifikat erfolgreich geschrieben" },
				{ eStatusMessage.statusPrepareWriteEncCert, "Vorbereiten zum Schreiben des Geheimhaltungszertifikates und der Personenbindung" },
				{ eStatusMessage.statusEncCertWritten, "Geheimhaltungszertifikat und Personenbindung erfolgreich geschrieben" },
				{ eStatusMessage.statusActivatePins, "Aktivieren der PINs" },
				{ eStatusMessage.statusFinalizeContract, "Finalisieren des Vertrages" },
				{ eStatusMessage.statusGenerateEncKey, "Generieren des Geheimhaltungsschlüssel" },
				{ eStatusMessage.statusCreateContract, "Signaturvertrag wird angelegt" },
				{ eStatusMessage.statusIssueCertificates, "Zertifikate werden ausgestellt" },
				{ eStatusMessage.statusPrepareWriteInfb, "Vorbereiten zum Schreiben der Personenbindung" },
				{ eStatusMessage.statusWrittenInfb, "Personenbindung erfolgreich geschrieben" },
				{ eStatusMessage.statusPrepareWriteEncCert2, "Vorbereiten zum Schreiben des Geheimhaltungszertifikates" },
				{ eStatusMessage.statusEncCertWritten2, "Geheimhaltungszertifikat erfolgreich geschrieben" },
				{ eStatusMessage.statusArchiveRegData, "Archivieren der Registrierungsdaten" },
				{ eStatusMessage.statusCheckContractData, "Überprüfung der Vertragsdaten" },
				{ eStatusMessage.statusCreateEidKey, "Challenge-Response Schlüssel anlegen" },
			};

		/// <summary>
		/// Looks the key up twice, once to test and once to read; for an undefined value the enum
		/// prints as its bare number, e.g. (eStatusMessage)10020 gives "Unbekannter Status: 10020".
		/// </summary>
		public static string statusMsg( eStatusMessage status )
		{
			if( statusDict.ContainsKey( status ) )
			{
				return statusDict[status];
			}
			else
			{
				return String.Format( "Unbekannter Status: {0}", status );
			}
		}

		/// <summary>
		/// Holds one entry for each eErrorMessage member, so membership here is what intToErrCode
		/// treats as a known code; an enum member added without an entry would be mapped to err1000
		/// and shown through the fallback text.
		/// </summary>
		private static readonly Dictionary<eErrorMessage, string> errorDict =
			new Dictionary<eErrorMessage, string>
			{
				{ eErrorMessage.ok, "" },
				{ eErrorMessage.err1000, "Ein allgemeiner Fehler ist aufgetreten" },
				{ eErrorMessage.errGenSession, "Fehler beim Erzeugen der Session am Server" },
				{ eErrorMessage.errBKU, "In der Bürgerkartenumgebung ist ein Fehler aufgetreten." },
				{ eErrorMessage.errUnsupportedCard, "Die Aktivierung dieses Kartentypes wird derzeit nicht unterstützt" },
				{ eErrorMessage.errLoadSession, "Fehler beim Laden der Session am Server" },
				{ eErrorMessage.errBKUResponse, "Ungültiger Response von der BKU erhalten" },
				{ eErrorMessage.errGenCardToken, "Fehler beim Generieren des CardTokens" },
				{ eErrorMessage.errGeneral, "Allgemeiner Fehler" },
				{ eErrorMessage.errCreateCard, "Neuer CardRecord in HS konnte nicht angelegt werden" },
				{ eErrorMessage.errReadSigPubKey, "Fehler beim Lesen des SIG-Public Keys" },
				{ eErrorMessage.errCardVersion, "Unbekannte Kartenversion" },
				{ eErrorMessage.errParseCinCsn, "CINCSN konnte nicht geparsed werden" },
				{ eErrorMessage.errWrongDataForCard, "Diese Karte kann nicht mit den übergebenen Daten aktiviert werden." },
				{ eErrorMessage.errNoSession, "Es wurde keine Session übergeben. Bitte Starten Sie die Aktivierung von der Startseite" },
				{ eErrorMessage.errActivationStatus, "Der Aktivierungsstatus ist ungültig. Bitte Starten Sie die Aktivierung erneut" },
				{ eErrorMessage.errZMR, "Fehler bei der Abfrage im Zentralen Melderegister" },
				{ eErrorMessage.errZMR2, "Bei der Abfrage im Zentralen Melderegister ist ein Fehler aufgetreten" },
				{ eErrorMessage.errZMR3, "Zu Ihren Personendaten (Name und Geburtsdatum) wurde im zentralen Melderegister des BMI mehrere Person gefunden." },
				{ eErrorMessage.errZMR4, "Zu Ihren Personendaten (Name und Geburtsdatum) wurde im zentralen Melderegister des BMI keine Person gefunden." },
				{ eErrorMessage.errCheckContractData, "Fehler bei der Überprüfung der Vertragsdaten" },
				{ eErrorMessage.errSaveSession, "Fehler beim Speichern der Session am Server" },
				{ eErrorMessage.errTransferContract, "Fehler bei der Übergabe der Vertragsdaten" },
				{ eErrorMessage.errSaveContract, "Fehler beim Speichern der Vertragsdaten" },
				{ eErrorMessage.errPrepareContract, "Fehler beim Vorbereiten des Signaturvertrages" },
				{ eErrorMessage.errAcceptContract, "Sie müssen den Signaturvertrag akzeptieren!" },
				{ eErrorMessage.errPrint, "Bitte drucken Sie sich das PIN/PUK Formular aus bestätigen Sie diese Aktion" },
				{ eErrorMessage.errAcceptTerms, "Sie müssen die AGB's akzeptieren!" },
				{ eErrorMessage.errIssueCerts, "Fehler beim Ausstellen der Zertifikate" },
				{ eErrorMessage.errPrepareSigCert, "Fehler beim Vorbereiten des Signaturzertifikates" },
				{ eErrorMessage.errWriteSigCert, "Fehler beim Schreiben des Signaturzertifikates" },
				{ eErrorMessage.errSecureMessagingEnc, "Fehler beim Aufbau des Secure Messaging für die Geheimhaltungsapplikation" },
				{ eErrorMessage.errWriteEncCert, "Fehler beim Schreiben des Geheimhaltungszertifikates" },
				{ eErrorMessage.errWriteCert, "Fehler beim Schreiben des Zertifikates" },
				{ eErrorMessage.errActivatePIN, "Fehler beim PIN Aktivieren" },
				{ eErrorMessage.errFinalize, "Fehler beim Finalisieren des Vertrages" },
				{ eErrorMessage.errQueryPinStatus, "Fehler bei der Abfrage des PIN Status" },
				{ eErrorMessage.errUnknownBKU, "Unbekannte oder nicht unterstütze Bürgerkartenumgebung" },
				{ eErrorMessage.err4036, "Ungültige eCard" },
				{ eErrorMessage.errSelfActivationCIN, "Fehler bei Selbst-Ersatzkarten-Aktivierung. Die Karte die zur Identifikation verwendet wurde muss die gleiche CIN wie die zu aktivierende Karte haben." },
				{ eErrorMessage.errActivationMethod, "Die eingesteckte Karte passt nicht zur Aktivierungsmethode. Bitte stellen Sie sicher, dass Sie die richtige Karte eingesteckt haben!" },
				{ eErrorMessage.errMinimumAge, "Für die Aktivierung zur Bürgerkarte ist ein Mindestalter von 14 Jahren Vorrausetzung. (Fehler 0271)" },
				{ eErrorMessage.err4040, "Sozialversicherungsnummer aus den Identifikationsdaten stimmen nicht mit den Daten der e-card überein" },
				{ eErrorMessage.err4041, "Kartenfolgenummer aus den Identifikationsdaten stimmen nicht mit den Daten der e-card überein" },
				{ eErrorMessage.err4042, "Nachname aus den Identifikationsdaten stimmen nicht mit den Daten der e-card überein" },
				{ eErrorMessage.err4043, "Vorname aus den Identifikationsdaten stimmen nicht mit den Daten der e-card überein" },
				{ eErrorMessage.err4044, "Geburtsdatum aus den Identifikationsdaten stimmen nicht mit den Daten der e-card überein" },
				{ eErrorMessage.err4045, "Beim Überprüfen der Identifikationsdaten und der Daten der e-card ist ein Fehler aufgetreten" },
				{ eErrorMessage.errCreateContract, "Fehler beim Erstellen des Signaturvertrages" },
				{ eErrorMessage.errWriteInfb, "Fehler beim Schreiben der Personenbindung" },
				{ eErrorMessage.errReadEncPubKey, "Fehler beim Lesen des ENC-Public Keys" },
				{ eErrorMessage.errOrderRsa, "Fehler beim Bestellen des RSa Briefes" },
				{ eErrorMessage.errPrepareRsa, "Fehler beim Vorbereiten des RSa Briefes" },
				{ eErrorMessage.errCardNotProduced, "Die Rückmeldung des Kartenproduzenten zu Ihrer Karte ist bei uns noch nicht eingelangt, bitte versuchen Sie die Aktivierung in einigen Tagen erneut." },
				{ eErrorMessage.errCardStatusInvalid, "Der Status Ihrer Karte ist ungültig." },
				{ eErrorMessage.errAcceptPinInfo, "Sie müssen die PIN Information akzeptieren" },
				{ eErrorMessage.errArchiveRegData, "Fehler beim Archivieren der Registrierungsdaten" },
				{ eErrorMessage.errCardAlreadyActivated, "Die verwendete Karte kann nicht aktiviert werden. Bitte vergewissern Sie sich, dass sie die Karte gewechselt haben und die neue Karte im Kartenleser steckt." },
				{ eErrorMessage.err4056, "Sie versuchen eine e-card der zweiten Generation (Ausgabedatum vor 2010) zu aktivieren. Für diese Kartengeneration ist eine Aktivierung zur Bürgerkarte nicht mehr möglich. Bitte bestellen Sie bei der e-card Serviceline unter 050124 3311 eine neue e-card!" },
				{ eErrorMessage.errCheckContractData2, "Fehler beim Überprüfen der Vertragsdaten" },
				{ eErrorMessage.errMissingData, "Vertragsdaten nicht vollständig, dieser Aktiverungsablauf kann nicht fortgesetzt werden." },
				{ eErrorMessage.err4059, "Sie versuchen eine e-card der dritten Generation zu aktivieren. Für diese Kartengeneration ist eine Aktivierung zur Bürgerkarte nicht mehr möglich. Bitte bestellen Sie bei der e-card Serviceline unter 050124 3311 eine neue e-card!" },
				{ eErrorMessage.err6230, "Der Geheimhaltungs-PIN Ihrer e-card ist schon gesetzt. Eine Aktivierung ist nur möglich wenn die PIN noch, nicht gesetzt ist, da nur dann die Unversehrtheit der Signaturkomponenten gewährleistet werden kann. Bitte wenden Sie sich an die e-card Serviceline und fordern Sie eine neue e-card an, um den Vorgang mit dieser von neuem zu beginnen." },
				{ eErrorMessage.err6231, "Der Signatur-PIN Ihrer e-card ist schon gesetzt. Eine Aktivierung ist nur möglich wenn die PIN noch nicht gesetzt ist, da nur dann die Unversehrtheit der Signaturkomponenten gewährleistet werden kann. Bitte wenden Sie sich an die e-card Serviceline und fordern Sie eine neue e-card an, um den Vorgang mit dieser von neuem zu beginnen." },
				{ eErrorMessage.err6273, "Die Statusabfrage Ihrer e-card war leider nicht erfolgreich, um eine Aktivierung zu ermöglich. Bitte wenden Sie sich an die e-card Serviceline, um nähere Details zur Gültigkeit Ihrer e-card zu erfragen." },
				{ eErrorMessage.err6274, "Bei Ihrer Aktivierung ist ein Fehler im Onlinedienst (Fehler 0274) aufgetreten. Ihr Fehler wurde an unser Serviceteam weitergeleitet. Wir bemühen uns um eine zeitnahe Behebung des Problems und bitten um Ihr Verständnis." },
				{ eErrorMessage.err6275, "Bei Ihrer Aktivierung ist ein Fehler im Onlinedienst (Fehler 0275) aufgetreten. Ihr Fehler wurde an unser Serviceteam weitergeleitet. Wir bemühen uns um eine zeitnahe Behebung des Problems und bitten um Ihr Verständnis." },
				{ eErrorMessage.err6276, "Bei Ihrer Aktivierung ist ein Fehler im Onlinedienst (Fehler 0276) aufgetreten. Ihr Fehler wurde an unser Serviceteam weitergeleitet. Wir bemühen uns um eine zeitnahe Behebung des Problems und bitten um Ihr Verständnis." },
				{ eErrorMessage.err6277, "Ihre e-card ist nicht für eine Aktivierung zur Bürgerkarte geeignet. Bitte bestellen Sie unter der Telefonnummer 050124 3311 kostenlos eine neue e-card." },
				{ eErrorMessage.errCreateSmChannel, "Fehler beim Aufbau des Secure Messaging" },
				{ eErrorMessage.errReadCardData, "Fehler beim Lesen von Kartendaten" },
				{ eErrorMessage.errWriteCardData, "Fehler beim Schreben von Kartendaten" },
				{ eErrorMessage.errServer, "Fehler am Server" },
			};

		/// <summary>
		/// The cast accepts any int without a range check, so e.g. 9999 returns "Unbekannter
		/// Fehler: 9999" rather than throwing.
		/// </summary>
		public static string errorMsg(int err)
		{
			return errorMsg((eErrorMessage)err);
		}

		public static string errorMsg(eErrorMessage err)
		{
			// ok has an entry, so code 0 returns an empty string, not the fallback.
			if (errorDict.ContainsKey(err))
			{
				// enum found
				return errorDict[err];
			}
			else
			{
				return String.Format("Unbekannter Fehler: {0}", err);
			}
		}

		/// <summary>
		/// Converts a raw integer error code to a member of eErrorMessage.enum. If the input is
		/// not defined in the enumeration, err1000 will be returned.
		/// </summary>
		/// <param name="err">the error code</param>
		/// <returns>A defined eErrorMessage element</returns>
		public static eErrorMessage intToErrCode(int err)
		{
			// E.g. 4036 returns err4036 and 0 returns ok, while 4065 or 5000 return err1000
			// because they have no dictionary entry.
			if (errorDict.ContainsKey((eErrorMessage)err))
			{
				// enum found
				return (eErrorMessage)err;
			}
			
			// default error code
			return eErrorMessage.err1000;
		}
	}
}
