/*
 * Serializable holder of ten public string settings for e-mail, SMTP and APN.
 */
using System;

namespace PRS
{
    [Serializable]
    public class Konfiguration
    {
        public String EMailAdresse, EMailBetreff, EMailAbsender, SMTPServer, SMTPBenutzer, SMTPPasswort, APNHostname, APNBenutzer, APNPasswort, APNProvider;
    }
}
