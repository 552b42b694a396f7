/*
 * Runs GoogleReq and Program.Main over HTTP against the GoogleStub server started in this
 * assembly. A module initializer picks a free loopback port, starts the stub there and publishes
 * its address in SENTHENTH_HOST. The tests then check the fetched page and the req_switch toggle,
 * the exception on a non-200 status, the SentHenth.txt download, and Main's exact output for the
 * example files.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Xunit;

namespace SentHenth.Tests
{
    // GoogleReq and the console are shared, so these run one at a time in one class.
    public class ServerTests
    {
        static string host;

        // GoogleReq reads SENTHENTH_HOST when first used, so the stand-in starts before any test.
        [ModuleInitializer]
        internal static void StartStub()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            // Port 0 lets the OS pick a free port; the probe stops so the stub can bind that
            // number.
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            GoogleStub.Program.Start(port);
            host = "http://127.0.0.1:" + port;
            Environment.SetEnvironmentVariable("SENTHENTH_HOST", host);
        }

        [Fact]
        public async Task GetDataFetchesThePageAndFlipsTheHost()
        {
            // req_switch is shared static state, so the expected value is this read XORed with
            // SWITCH_FLAG, not a constant.
            short before = GoogleReq.req_switch;
            string htmldoc = await GoogleReq.GetData("東京 観光");
            Assert.Contains("<h3>東京観光ガイド - 旅の手帖</h3>", htmldoc);
            // That page shares 東京 but lacks 観光, so its absence shows both query words reached the
            // stub.
            Assert.DoesNotContain("東京のカレー名店", htmldoc);
            Assert.Equal(before ^ GoogleReq.SWITCH_FLAG, GoogleReq.req_switch);
        }

        [Fact]
        public async Task GetDataThrowsOnStatusOtherThan200()
        {
            string[] saved = (string[])GoogleReq.GOOGLE_URL.Clone();
            // Both entries lead to a path the stub answers with 404, whichever one GetData picks.
            GoogleReq.GOOGLE_URL[0] = GoogleReq.GOOGLE_URL[1] = host + "/missing?q=";
            try
            {
                await Assert.ThrowsAsync<Exception>(() => GoogleReq.GetData("coffee"));
            }
            finally
            {
                // Restoring in place keeps the shared array's real URLs for later tests.
                saved.CopyTo(GoogleReq.GOOGLE_URL, 0);
            }
        }

        [Fact]
        public async Task GetEncryptionFetchesTheFile()
        {
            Assert.Equal(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "SentHenth.txt")), await GoogleReq.GetEncryption());
        }

        [Fact]
        public async Task MainPrintsCleanSentencesForEachKeyword()
        {
            string examples = Path.Combine(AppContext.BaseDirectory, "examples");
            StringWriter output = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(output);
            try
            {
                Assert.Equal(0, await Program.Main(new[] { Path.Combine(examples, "keywords.txt"), Path.Combine(examples, "omit.txt") }));
            }
            finally
            {
                Console.SetOut(console);
            }
            // Splitting leaves an empty string after the last WriteLine; unicorn matches no stub
            // row, so its page lacks the search block.
            Assert.Equal(new[]
            {
                "# カレー", "カレーの作り方", "カレー入門", "カレーの歴史", "[特集] 夏カレー", "東京のカレー名店 ",
                "玉ねぎをよく炒めます。", "を加えます！", "簡単です。", "香りが決め手です。", "もちろんです！",
                "カレーは明治時代に伝わりました。", "今では国民食です。", "夏野菜を使います。", "辛さは控えめです。",
                "神保町はカレーの街です。", "食べ歩きはいかが？", "related: 東京",
                "# coffee", "How to Brew Coffee", "Coffee Beans", "Cold Brew", "コーヒー豆の選び方", "Green Tea Basics",
                "Grind the beans fresh!", " Use water just off the boil. Enjoy?",
                "Light roasts taste fruity. Dark roasts taste bold!", " Which one is yours?",
                "Steep the coffee overnight!", " Strain and serve cold!", "産地で味が変わります。", "焙煎度も大切です！",
                "Green tea is rich in flavor!", " Brew it at 80 degrees. Coffee lovers like it too?", "related: tea",
                "# 東京 観光", "東京観光ガイド", "浅草と上野を歩きます。", "スカイツリーにも登ります！", "related: 東京",
                "# unicorn", "エラー#0002", "",
            }, output.ToString().Split(Environment.NewLine));
        }
    }
}
