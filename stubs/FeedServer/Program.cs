// Stand-in for the mail server's Atom feed, which can't be reached here.
// Usage: FeedServer.exe <port> <mailbox file>
// Serves GET http://127.0.0.1:<port>/mail/feed/atom with Basic authentication. The mailbox file
// is tab-separated, one message a line: user, password, author name, author email, subject,
// summary, issued. A line with only user and password is an account with an empty inbox. The
// file is read again on every request.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

namespace FeedServer
{
    public static class Program
    {
        private static readonly XNamespace Atom = "http://purl.org/atom/ns#";

        public static void Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("Usage: FeedServer.exe <port> <mailbox file>");
                Environment.Exit(2);
            }

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", args[0]));
            listener.Start();
            Console.WriteLine("Feed stand-in at http://127.0.0.1:{0}/mail/feed/atom, mailbox {1}", args[0], args[1]);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    Answer(context, args[1]);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e);
                    context.Response.StatusCode = 500;
                }
                context.Response.Close();
            }
        }

        private static void Answer(HttpListenerContext context, string mailboxFile)
        {
            HttpListenerResponse response = context.Response;
            if (context.Request.HttpMethod != "GET" || context.Request.Url.AbsolutePath != "/mail/feed/atom")
            {
                response.StatusCode = 404;
                return;
            }

            string[][] lines = File.ReadAllLines(mailboxFile)
                .Where(l => l.Trim().Length != 0)
                .Select(l => l.Split('\t'))
                .ToArray();

            string user = null;
            string password = null;
            string auth = context.Request.Headers["Authorization"];
            if (auth != null && auth.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
            {
                string pair = Encoding.UTF8.GetString(Convert.FromBase64String(auth.Substring(6).Trim()));
                int colon = pair.IndexOf(':');
                if (colon != -1)
                {
                    user = pair.Substring(0, colon);
                    password = pair.Substring(colon + 1);
                }
            }

            if (!lines.Any(l => l.Length >= 2 && l[0] == user && l[1] == password))
            {
                response.StatusCode = 401;
                response.AddHeader("WWW-Authenticate", "Basic realm=\"Mail feed\"");
                Console.WriteLine("401 for user '{0}'", user);
                return;
            }

            string baseUrl = context.Request.Url.GetLeftPart(UriPartial.Authority);
            XElement feed = new XElement(Atom + "feed", new XAttribute("version", "0.3"),
                new XElement(Atom + "title", "Inbox for " + user),
                new XElement(Atom + "modified", DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ")));
            int count = 0;
            foreach (string[] message in lines.Where(l => l.Length >= 7 && l[0] == user && l[1] == password))
            {
                string id = MessageId(string.Join("\t", message));
                string issued = DateTime.Parse(message[6], CultureInfo.InvariantCulture,
                    DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal).ToString("yyyy-MM-ddTHH:mm:ssZ");
                feed.Add(new XElement(Atom + "entry",
                    new XElement(Atom + "title", message[4]),
                    new XElement(Atom + "summary", message[5]),
                    new XElement(Atom + "link", new XAttribute("rel", "alternate"), new XAttribute("type", "text/html"),
                        new XAttribute("href", string.Format("{0}/mail?account_id={1}&message_id={2}&view=conv",
                            baseUrl, Uri.EscapeDataString(user), id))),
                    new XElement(Atom + "modified", issued),
                    new XElement(Atom + "issued", issued),
                    new XElement(Atom + "id", "tag:mail.feed.stand-in,2004:" + id),
                    new XElement(Atom + "author",
                        new XElement(Atom + "name", message[2]),
                        new XElement(Atom + "email", message[3]))));
                count++;
            }
            feed.Add(new XElement(Atom + "fullcount", count));

            byte[] body = Encoding.UTF8.GetBytes(new XDocument(new XDeclaration("1.0", "UTF-8", null), feed).ToString());
            response.ContentType = "application/atom+xml; charset=UTF-8";
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
            Console.WriteLine("200 for user '{0}': {1} messages", user, count);
        }

        private static string MessageId(string line)
        {
            using (SHA1 sha = SHA1.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(line));
                return BitConverter.ToString(hash, 0, 8).Replace("-", "").ToLowerInvariant();
            }
        }
    }
}
