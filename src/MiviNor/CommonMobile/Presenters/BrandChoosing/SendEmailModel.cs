/*
 * Plain data holder for the recipient, subject and body text of an email dialog.
 */
namespace MiviNor.CommonMobile.Presenters.BrandChoosing
{
    public class SendEmailModel
    {
        public string Recepient { get; set; }
        public string Subject { get; set; }
        public string Text { get; set; }
    }
}
