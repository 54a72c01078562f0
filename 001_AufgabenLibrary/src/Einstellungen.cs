/*
 * Bundles the SMTP connection and sender details, the chosen mail method, a DynDNS URL and a
 * display limit into one serializable value type, so each assignment copies every setting.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace AufgabenLibrary
{
    [Serializable]
    public struct Einstellungen
    {
        public string SmtpHost { get; set; }
        public string SmtpUser { get; set; }
        public string SmtpPasswort { get; set; }
        public int SmtpPort { get; set; }
        public bool SmtpUseSsl { get; set; }
        public string SmtpAbsendeEmail { get; set; }
        public string SmtpAbsendeName { get; set; }
        public EmailHandler.EmailDienst MailVerfahren { get; set; }
        public string DynDnsUrl { get; set; }
        /// <summary>
        /// No range check happens here, so zero or negative limits are stored unchanged.
        /// </summary>
        public int Anzeigelimit { get; set; }

        [SuppressMessage("ReSharper", "SuggestBaseTypeForParameter")]
        public Einstellungen(string smtpHost, 
                             string smtpUser,
                             string smtpPasswort, 
                             int smtpPort, 
                             bool smtpUseSsl, 
                             string smtpAbsendeEmail, 
                             string smtpAbsendeName, 
                             EmailHandler.EmailDienst mailVerfahren, 
                             string dynDnsUrl,
                             int anzeigelimit)
        {
            // The implicit parameterless struct constructor leaves every setting null, zero or
            // false, so this constructor is the way to supply real values.
            SmtpHost = smtpHost;
            SmtpUser = smtpUser;
            SmtpPasswort = smtpPasswort;
            SmtpPort = smtpPort;
            SmtpUseSsl = smtpUseSsl;
            SmtpAbsendeEmail = smtpAbsendeEmail;
            SmtpAbsendeName = smtpAbsendeName;
            MailVerfahren = mailVerfahren;
            DynDnsUrl = dynDnsUrl;
            Anzeigelimit = anzeigelimit;
        }
    }
}
