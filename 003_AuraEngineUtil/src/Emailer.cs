/*
 * Builds a feedback email from the fields of an EmailerStruct and sends it synchronously over SMTP
 * with SSL. MailTo sets the sender, reply-to and recipient, and stamps the subject with the
 * current date. The body lists version, license, edition and machine details ahead of the caller's
 * free text. MailTo then optionally attaches one file, pauses two seconds, and authenticates with
 * the From address and a password joined from three private helpers.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Net.Mail;
using System.Threading;

namespace Aura.Engine.Util
{
    [ExcludeFromCodeCoverage]
    public sealed class Emailer
    {
        /// <summary>
        /// MailTo only reads this struct. From also serves as the SMTP user name and appears in the
        /// subject.
        /// </summary>
        public struct EmailerStruct
        {
            public string     To           { get; set; }
            public string     From         { get; set; }
            public string     ReplyTo      { get; set; }
            public string     Version      { get; set; }
            public string     MachineSN    { get; set; }
            public string     Body         { get; set; }
            /// <summary>
            /// A file path; null means no attachment.
            /// </summary>
            public string     Attach       { get; set; }
            public string     LicenseId    { get; set; }
            public string     Edition      { get; set; }
            public string     EditionFlag  { get; set; }
            public string     EditionPackage { get; set; }
            public bool       HasPremium      { get; set; }

        }

        public void MailTo(EmailerStruct emailerStruct)
        {
            // MailAddress throws when an address is null, empty or malformed, so a bad To, From or
            // ReplyTo fails before anything is sent.
            MailMessage mail = new MailMessage
            {
                From    = new MailAddress(emailerStruct.From),
                Subject = DateTime.Now.ToShortDateString() + $@" Feedback from {emailerStruct.From}"
            };
            mail.ReplyToList.Add(new MailAddress(emailerStruct.ReplyTo));
            mail.Body =
                    
                    $@"FeedBackEditor: {emailerStruct.ReplyTo} "
                    + Environment.NewLine
                    + $@"Version: {emailerStruct.Version}"
                    + Environment.NewLine
                    + $@"LicenseId: {emailerStruct.LicenseId}"
                    + Environment.NewLine
                    + $@"Edition: {emailerStruct.Edition}"
                    + Environment.NewLine
                    + $@"EditionFlag: {emailerStruct.EditionFlag}"
                    + Environment.NewLine
                    + $@"EditionPackage: {emailerStruct.EditionPackage}"
                    + Environment.NewLine
                    + $@"HasPremium： {string.Format("{0:F}", emailerStruct.HasPremium)}"
                    + Environment.NewLine
                    + $@"MachineSN: {emailerStruct.MachineSN}"
                    + Environment.NewLine
                    + emailerStruct.Body
                ;
            mail.To.Add(new MailAddress(emailerStruct.To));
            // Attachment opens the file at this path, so a missing file throws here.
            if (emailerStruct.Attach != null)
            {
                mail.Attachments.Add(new Attachment(emailerStruct.Attach));
            }
            // Blocks the calling thread for two seconds before connecting.
            Thread.Sleep(2000);
            // Disposing the message also closes the attachment's file stream, even when Send
            // throws.
            using (mail)
            {
                SmtpClient smtp = new SmtpClient
                {
                    UseDefaultCredentials = false,

                    Credentials           = new NetworkCredential
                    {
                        UserName = emailerStruct.From,
                        Password = To_KEY() + TA_KEY() + KE_KEY()
                    },
                    Host                  = "smtp.qq.com",
                    Port                  = 25,
                    Timeout               = 500000,
                    EnableSsl             = true
                };
                smtp.Send(mail);
            }
        }

        private string To_KEY()
        {
            string to_key = "<smtp-password-part-1>";
            return to_key;
        }

        private string TA_KEY()
        {
            string ta_key = "<smtp-password-part-2>";

            return ta_key;
        }

        private string KE_KEY()
        {
            string ke_key = "<smtp-password-part-3>";

            return ke_key;
        }
    }
}
