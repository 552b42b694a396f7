// GoogleStub: a stand-in, on this machine, for the Google result pages and the host of
// SentHenth.txt. It answers from pages.tsv in the layout that AngleParse reads; it is not Google.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace GoogleStub
{
    public class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
            Start(port);
            Console.WriteLine("GoogleStub listening on http://127.0.0.1:" + port + "/");
            Thread.Sleep(Timeout.Infinite);
        }

        //別スレッドで応答し続ける
        public static void Start(int port)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    Answer(listener.GetContext());
                }
            }) { IsBackground = true }.Start();
        }

        static void Answer(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            string body = null;
            string content_type = "text/html; charset=utf-8";
            if (path == "/search")
            {
                body = SearchPage(context.Request.QueryString["q"] ?? "");
            }
            else if (path == "/PLACEHOLDER/SentHenth.txt")
            {
                body = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "SentHenth.txt"));
                content_type = "text/plain; charset=utf-8";
            }

            context.Response.StatusCode = body == null ? 404 : 200;
            context.Response.ContentType = content_type;
            byte[] bytes = Encoding.UTF8.GetBytes(body ?? "Not Found");
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        //pages.tsv: topic, title, description
        static string SearchPage(string q)
        {
            string[] words = q.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Results come only from pages.tsv rows with exactly three tab-separated fields whose
            // title plus description contains every space-separated query word, ignoring case, so
            // an empty or missing q matches every row; Google does not require each word to appear
            // literally.
            var hits = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "pages.tsv"), Encoding.UTF8)
                .Select(line => line.Split('\t'))
                .Where(page => page.Length == 3 && words.All(word => (page[1] + " " + page[2]).Contains(word, StringComparison.OrdinalIgnoreCase)))
                .ToList();
            if (hits.Count == 0)
            {
                return "<html><body><p>No results</p></body></html>";
            }

            StringBuilder html = new StringBuilder("<html><body><div id=\"search\">");
            foreach (var page in hits)
            {
                html.Append("<div class=\"rc\"><h3>" + WebUtility.HtmlEncode(page[1]) + "</h3><span class=\"aCOpRe\">" + WebUtility.HtmlEncode(page[2]) + "</span></div>");
            }
            html.Append("</div>");
            var topics = hits.Select(page => page[0]).Distinct().Where(topic => topic != q).ToList();
            if (topics.Count > 0)
            {
                html.Append("<div id=\"brs\">" + string.Concat(topics.Select(topic => "<a>" + WebUtility.HtmlEncode(topic) + "</a>")) + "</div>");
            }
            return html.Append("</body></html>").ToString();
        }
    }
}
