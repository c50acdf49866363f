using System;

namespace GmailForWin7
{
    public class EmailMessage
    {
        public string Subject { get; set; }
        public string Author { get; set; }
        public string Summary { get; set; }
        public string Link { get; set; }
        public DateTime Date { get; set; }

        public override string ToString()
        {
            return String.Format("{0} - {1}", Subject, Author);
        }
    }
}
