/*
 * xUnit tests that pin down what Functions returns, each test getting its own instance through the
 * field. ValutaChar, MargePercentage and StringToBarcode128 are checked against fixed values. The
 * image tests create PNG files with WriteImage and read their sizes back with ImageWidth and
 * ImageHeight, so the scaling and barcode checks depend on those two readers. The UrlImage tests
 * serve bytes from a local HttpListener on a port that FreePort picks.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using CRUFL_VB_Midalin;
using Xunit;

namespace CRUFL_VB_Midalin.Tests
{
    public class FunctionsTests
    {
        /// <summary>
        /// xUnit builds a new class instance for every test, so no state carries from one test to
        /// the next.
        /// </summary>
        private readonly Functions functions = new Functions();

        [Theory]
        [InlineData("EUR", "€")]
        [InlineData("USD", "$")]
        [InlineData("GBP", "?")]
        public void ValutaCharGivesTheSignOfEurAndUsdAndElseAQuestionMark(string iso, string sign)
        {
            Assert.Equal(sign, functions.ValutaChar(iso));
        }

        [Fact]
        public void ReturnTestGivesTest()
        {
            Assert.Equal("Test", functions.ReturnTest());
        }

        [Theory]
        [InlineData(60, 100, 40)]
        [InlineData(3, 7, 57.14)]
        public void MargePercentageIsTheMarginOfTheSellingPriceRoundedToTwoDecimals(double inkoop, double verkoop, double marge)
        {
            Assert.Equal(marge, functions.MargePercentage(inkoop, verkoop));
        }

        [Theory]
        // start B (204), A B C, code C (199), 12 34 56, checksum 1362 % 103 = 23 ('7'), stop (206)
        [InlineData("ABC123456", "\u00ccABC\u00c7,BX7\u00ce")]
        // start C (205), 12 34, code B (200), A B, checksum 787 % 103 = 66 ('b'), stop (206)
        [InlineData("1234AB", "\u00cd,B\u00c8ABb\u00ce")]
        [InlineData("", "")]
        [InlineData("A\tB", "")]
        public void StringToBarcode128EncodesTablesBAndCWithChecksumAndStop(string value, string barcode)
        {
            Assert.Equal(barcode, functions.StringToBarcode128(value));
        }

        [Fact]
        public void UpcBarcodeImageWritesAnImageOfTheGivenHeight()
        {
            string path = functions.UpcBarcodeImage("036000291452", 40, 80);

            Assert.True(File.Exists(path));
            // Checks that no file with the same name and a .tmp extension is left beside the
            // result.
            Assert.False(File.Exists(Path.ChangeExtension(path, ".tmp")));
            Assert.Equal(80, functions.ImageHeight(path));
        }

        [Theory]
        [InlineData(200, 100, 50, 25)]
        [InlineData(20, 10, 20, 10)]
        public void ScaleImageFitsALargerImageInsideTheBoundsAndKeepsASmallerOne(int width, int height, int scaledWidth, int scaledHeight)
        {
            string path = functions.ScaleImage(WriteImage(width, height), 50, 50);

            Assert.False(File.Exists(Path.ChangeExtension(path, ".tmp")));
            Assert.Equal(scaledWidth, functions.ImageWidth(path));
            Assert.Equal(scaledHeight, functions.ImageHeight(path));
        }

        [Fact]
        public void ImageWidthAndHeightReadTheSizeOfAnImage()
        {
            string path = WriteImage(30, 20);

            Assert.Equal(30, functions.ImageWidth(path));
            Assert.Equal(20, functions.ImageHeight(path));
        }

        [Fact]
        public void ImageFunctionsGiveNothingForAMissingFile()
        {
            string missing = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

            // A missing file gives an empty path and zero sizes instead of an exception.
            Assert.Equal("", functions.ScaleImage(missing, 50, 50));
            Assert.Equal(0, functions.ImageWidth(missing));
            Assert.Equal(0, functions.ImageHeight(missing));
        }

        [Fact]
        public void ReturnTempFileNameGivesAFileThatExists()
        {
            Assert.True(File.Exists(functions.ReturnTempFileName()));
        }

        [Fact]
        public void AddToIndexFileCreatesThenAppendsPageAndDescriptions()
        {
            string index = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

            // The first call creates the file and returns 1, and the second appends and returns 0.
            // Each line holds the page followed by its descriptions, all joined with "@@".
            Assert.Equal(1, functions.AddToIndexFile(index, 3, new[] { "Alpha", "Beta" }));
            Assert.Equal(0, functions.AddToIndexFile(index, 4, new[] { "Gamma" }));
            Assert.Equal(new[] { "3@@Alpha@@Beta", "4@@Gamma" }, File.ReadAllLines(index));
        }

        [Fact]
        public async Task UrlImageSavesTheBytesServed()
        {
            // The fixed seed makes the served bytes the same on every run.
            byte[] served = new byte[150000];
            new Random(1).NextBytes(served);
            string url = "http://127.0.0.1:" + FreePort() + "/";
            using var listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            Task serve = listener.GetContextAsync().ContinueWith(context =>
            {
                context.Result.Response.OutputStream.Write(served);
                context.Result.Response.Close();
            });

            // UrlImage runs on a pool thread while the listener's continuation answers. Awaiting
            // serve afterwards surfaces any failure on the server side.
            string path = await Task.Run(() => functions.UrlImage(url + "image.jpg"));
            await serve;

            Assert.Equal(served, File.ReadAllBytes(path));
            Assert.False(File.Exists(Path.ChangeExtension(path, ".tmp")));
        }

        [Fact]
        public void UrlImageGivesNothingWhereNothingListens()
        {
            // The port has just been freed, so the connection is refused and UrlImage returns an
            // empty string.
            Assert.Equal("", functions.UrlImage("http://127.0.0.1:" + FreePort() + "/image.jpg"));
        }

        private static int FreePort()
        {
            // Port 0 lets the operating system choose a free port. The listener is stopped so that
            // the test can bind that port itself.
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            int port = ((IPEndPoint)socket.LocalEndpoint).Port;
            socket.Stop();
            return port;
        }

        private static string WriteImage(int width, int height)
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".png");
            using (var image = new Bitmap(width, height))
            {
                image.Save(path, ImageFormat.Png);
            }
            return path;
        }
    }
}
