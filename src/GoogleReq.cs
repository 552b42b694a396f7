/*
 * Fetches pages over one shared HttpClient that decompresses gzip and deflate. GetData sends a
 * search query, alternating between two base URLs on each call, and GetEncryption downloads a text
 * file. Both throw on any status other than 200 and return the body decoded as UTF-8. When
 * SENTHENTH_HOST is set, both go to that host instead of the built-in ones.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace SentHenth
{
    internal class GoogleReq
    {
        public const short SWITCH_FLAG = 1;
        /// <summary>
        /// Shared toggle index into GOOGLE_URL; XOR with SWITCH_FLAG flips it between 0 and 1, so
        /// the first GetData call uses index 1, the second index 0, and so on.
        /// </summary>
        public static short req_switch = 0;
        // SENTHENTH_HOST (such as http://127.0.0.1:8080) points every request at that host
        static readonly string HOST = Environment.GetEnvironmentVariable("SENTHENTH_HOST");
        public static readonly string[] GOOGLE_URL = HOST == null ? new string[2] { "https://www.google.com/search?q=", "https://www.google.co.jp/search?q=" } : new string[2] { HOST + "/search?q=", HOST + "/search?q=" };
        static readonly HttpClientHandler handler = new HttpClientHandler//リクエストへの応答を司るでハンドラークラス(gzip圧縮を解凍)
        {
            AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate
        };
        static readonly HttpClient client = new HttpClient(handler);//HTTPリクエストを送信するためのクラス
        public static async Task<string> GetData(string keyword)
        {
            // Headers are cleared and set again on the shared client for each call; as defaults,
            // they also go with any GetEncryption request made after a GetData call.
            client.DefaultRequestHeaders.Clear();
            client.DefaultRequestHeaders.Add("Accept", "*/*");
            client.DefaultRequestHeaders.Add("Accept-Language", "ja");
            client.DefaultRequestHeaders.Add("User-Agent", "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 6.2; WOW64; Trident/7.0; .NET4.0C; .NET4.0E; .NET CLR 2.0.50727; .NET CLR 3.0.30729; .NET CLR 3.5.30729)");

            req_switch ^= SWITCH_FLAG;
            string uri = GOOGLE_URL[req_switch];
            // The keyword is appended to the query URL exactly as passed in.
            HttpResponseMessage res = await client.GetAsync(uri + keyword).ConfigureAwait(false);
            if (res.StatusCode != HttpStatusCode.OK)
            {
                throw new Exception();
            }
            using (System.IO.Stream stream = await res.Content.ReadAsStreamAsync())
            {
                // The true argument lets a byte-order mark override the UTF-8 choice.
                using (System.IO.TextReader reader = new System.IO.StreamReader(stream, Encoding.GetEncoding("UTF-8"), true))
                {
                    return await reader.ReadToEndAsync();
                }
            }
        }

        public static async Task<string> GetEncryption()
        {
            // Without SENTHENTH_HOST, the file is fetched from the built-in base address.
            string uri = (HOST ?? "https://files.example") + "/PLACEHOLDER/SentHenth.txt";
            HttpResponseMessage res = await client.GetAsync(uri).ConfigureAwait(false);
            if (res.StatusCode != HttpStatusCode.OK)
            {
                throw new Exception();
            }
            using (System.IO.Stream stream = await res.Content.ReadAsStreamAsync())
            {
                using (System.IO.TextReader reader = new System.IO.StreamReader(stream, Encoding.GetEncoding("UTF-8"), true))
                {
                    return await reader.ReadToEndAsync();
                }
            }
        }

    }
}
