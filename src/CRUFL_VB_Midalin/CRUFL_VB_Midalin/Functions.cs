using System;
using System.IO;
using System.Web;
using System.Net;
using System.Drawing;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace CRUFL_VB_Midalin
{
    /// <summary>
    /// CRUFL_VB_Midalin Functions
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("87B2C789-417F-485b-82F3-C3E058913C89")]
    public class Functions : IFunctions
    {
        public Functions()
        {
#if NETCOREAPP
            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
            AppContext.SetSwitch("System.Drawing.EnableUnixSupport", true);
#endif
        }
        public string ValutaChar(string ISO)
        {
            if (ISO == "EUR")
            {
                return "€";
            }
            else if (ISO == "USD")
            {
                return "$";
            }
            return "?";
        }

        public string ReturnTest()
        {
            return "Test";
        }

        public double MargePercentage(double InkoopWaarde, double VerkoopWaarde)
        {
            return Math.Round(((VerkoopWaarde - InkoopWaarde) / VerkoopWaarde) * 100, 2);
        }

        public string UpcBarcodeImage(string Barcode, int FontSize, int MaxHeight)
        {
            string Data = ReturnBarcodeUPC(Barcode);
            Font Fnt = new Font("UPC-A", FontSize);

            Bitmap Img = new Bitmap(1, 1);

            if (MaxHeight <= 0)
            {
                MaxHeight = 1;
            }

            Graphics Gfx = Graphics.FromImage(Img);

            SizeF TotalSize = Gfx.MeasureString(Data, Fnt);

            Gfx.Dispose();
            Img.Dispose();

            Img = new Bitmap(Convert.ToInt32(Math.Round(TotalSize.Width)), MaxHeight);

            Gfx = Graphics.FromImage(Img);

            Gfx.Clear(Color.White);

            Gfx.DrawString(Data, Fnt, Brushes.Black, new PointF(0, Img.Height - TotalSize.Height));

            String TempPath = Path.GetTempPath() + Path.GetFileNameWithoutExtension(Path.GetRandomFileName()) + ".bmp";

            Img.Save(TempPath, System.Drawing.Imaging.ImageFormat.Bmp);

            Gfx.Dispose();
            Img.Dispose();
            Fnt.Dispose();

            return TempPath;
        }

        private string ReturnBarcodeUPC(string Barcode)
        {
            string XBarcode = "";

            int Counter;
            string Character;

            if (Barcode != null && Barcode.Length == 12)
            {
                string FirstCharacter = Barcode.Substring(0, 1);
                switch (FirstCharacter)
                {
                    case "1":
                        XBarcode = "Q";
                        break;
                    case "2":
                        XBarcode = "R";
                        break;
                    case "3":
                        XBarcode = "S";
                        break;
                    case "4":
                        XBarcode = "T";
                        break;
                    case "5":
                        XBarcode = "U";
                        break;
                    case "6":
                        XBarcode = "V";
                        break;
                    case "7":
                        XBarcode = "W";
                        break;
                    case "8":
                        XBarcode = "X";
                        break;
                    case "9":
                        XBarcode = "Y";
                        break;
                    case "0":
                        XBarcode = "P";
                        break;
                }

                for (Counter = 2; Counter <= 6; Counter++)
                {
                    Character = Barcode.Substring(Counter - 1, 1);
                    switch (Character)
                    {
                        case "1":
                            XBarcode = XBarcode + "1";
                            break;
                        case "2":
                            XBarcode = XBarcode + "2";
                            break;
                        case "3":
                            XBarcode = XBarcode + "3";
                            break;
                        case "4":
                            XBarcode = XBarcode + "4";
                            break;
                        case "5":
                            XBarcode = XBarcode + "5";
                            break;
                        case "6":
                            XBarcode = XBarcode + "6";
                            break;
                        case "7":
                            XBarcode = XBarcode + "7";
                            break;
                        case "8":
                            XBarcode = XBarcode + "8";
                            break;
                        case "9":
                            XBarcode = XBarcode + "9";
                            break;
                        case "0":
                            XBarcode = XBarcode + "0";
                            break;
                    }
                }

                XBarcode = XBarcode + "p";

                for (Counter = 7; Counter <= 11; Counter++)
                {
                    Character = Barcode.Substring(Counter - 1, 1);
                    switch (Character)
                    {
                        case "1":
                            XBarcode = XBarcode + "A";
                            break;
                        case "2":
                            XBarcode = XBarcode + "B";
                            break;
                        case "3":
                            XBarcode = XBarcode + "C";
                            break;
                        case "4":
                            XBarcode = XBarcode + "D";
                            break;
                        case "5":
                            XBarcode = XBarcode + "E";
                            break;
                        case "6":
                            XBarcode = XBarcode + "F";
                            break;
                        case "7":
                            XBarcode = XBarcode + "G";
                            break;
                        case "8":
                            XBarcode = XBarcode + "H";
                            break;
                        case "9":
                            XBarcode = XBarcode + "I";
                            break;
                        case "0":
                            XBarcode = XBarcode + "@";
                            break;
                    }
                }

                Character = Barcode.Substring(12 - 1, 1);
                switch (Character)
                {
                    case "1":
                        XBarcode = XBarcode + "a";
                        break;
                    case "2":
                        XBarcode = XBarcode + "b";
                        break;
                    case "3":
                        XBarcode = XBarcode + "c";
                        break;
                    case "4":
                        XBarcode = XBarcode + "d";
                        break;
                    case "5":
                        XBarcode = XBarcode + "e";
                        break;
                    case "6":
                        XBarcode = XBarcode + "f";
                        break;
                    case "7":
                        XBarcode = XBarcode + "g";
                        break;
                    case "8":
                        XBarcode = XBarcode + "h";
                        break;
                    case "9":
                        XBarcode = XBarcode + "i";
                        break;
                    case "0":
                        XBarcode = XBarcode + "`";
                        break;
                }
            }

            return XBarcode;
        }

        public string UrlImage(string Url)
        {
            try
            {
                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(Url);
                webRequest.Proxy = WebRequest.GetSystemWebProxy();
                webRequest.Proxy.Credentials = CredentialCache.DefaultCredentials;
                Stream stream = webRequest.GetResponse().GetResponseStream();
                byte[] buffer = new byte[100001];
                int remaining = buffer.Length;
                int offset = 0;
                while (remaining > 0)
                {
                    int n = stream.Read(buffer, offset, remaining);
                    if (n == 0)
                        break;
                    offset = offset + n;
                    remaining = remaining - n;
                    if (remaining == 0)
                    {
                        Array.Resize(ref buffer, buffer.Length * 2);
                        remaining = buffer.Length - offset;
                    }
                }

                String TempPath = Path.GetTempPath() + Path.GetFileNameWithoutExtension(Path.GetRandomFileName()) + ".jpg";

                System.IO.FileStream fs = new System.IO.FileStream(TempPath, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write);
                fs.Write(buffer, 0, offset);
                stream.Close();
                fs.Close();

                return TempPath;
            }
            catch (Exception)
            {
                return "";
            }
        }

        public string ScaleImage(string Path, int MaxWidth, int MaxHeight)
        {

            if (File.Exists(Path))
            {
                Bitmap source = new Bitmap(Path);
                Bitmap target;

                double scaleWidth = (double)source.Width / MaxWidth;
                double scaleHeight = (double)source.Height / MaxHeight;

                if ((scaleWidth > 1) || (scaleHeight > 1))
                {
                    double scale;
                    if (scaleWidth > scaleHeight)
                    {
                        scale = scaleWidth;
                    }
                    else
                    {
                        scale = scaleHeight;
                    }


                    int intWidth = Convert.ToInt32(Math.Round(source.Width / scale));
                    int intHeight = Convert.ToInt32(Math.Round(source.Height / scale));
                    target = new Bitmap(intWidth, intHeight);
                    target.SetResolution(100, 100);
                    Graphics g = Graphics.FromImage(target);

                    g.Clear(Color.White);

                    g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

                    g.DrawImage(source, new Rectangle(0, 0, intWidth, intHeight), 0, 0, source.Width, source.Height, GraphicsUnit.Pixel);

                    g.Dispose();
                }
                else
                {
                    target = new Bitmap(source.Width, source.Height);
                    target.SetResolution(100, 100);
                    Graphics g = Graphics.FromImage(target);

                    g.Clear(Color.White);
                    g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

                    g.DrawImage(source, new Rectangle(0, 0, source.Width, source.Height), 0, 0, source.Width, source.Height, GraphicsUnit.Pixel);

                    g.Dispose();
                }

                source.Dispose();


                string TempPath = System.IO.Path.GetTempPath() + System.IO.Path.GetFileNameWithoutExtension(System.IO.Path.GetRandomFileName()) + ".jpg";

                target.Save(TempPath);
                target.Dispose();

                return TempPath;
            }

            return "";
        }

        public int ImageWidth(string Path)
        {
            if (File.Exists(Path))
            {
                using (Image img = Image.FromFile(Path))
                    return img.Width;

            }
            return 0;
        }

        public int ImageHeight(string Path)
        {
            if (File.Exists(Path))
            {
                using (Image img = Image.FromFile(Path))
                    return img.Height;

            }
            return 0;
        }

        public string ReturnTempFileName()
        {
            return Path.GetTempFileName();
        }

        public int AddToIndexFile(string File, int Page, string[] Descriptions)
        {
            TextWriter tw;
            int DefReturn;

            if (System.IO.File.Exists(File))
            {
                tw = System.IO.File.AppendText(File);
                DefReturn = 0;
            }
            else
            {
                tw = System.IO.File.CreateText(File);
                DefReturn = 1;
            }

            tw.WriteLine(Page.ToString() + "@@" + String.Join("@@", Descriptions));
            tw.Close();

            return DefReturn;
        }

        public string StringToBarcode128(string value)
        {
            int weightedTotal = 0;

            bool tableB = true;
            bool bcValue = true;
            int iChar;
            int wChar;
            string newString = "";

            if (Strings.Len(value) > 0)
            {
                for (int i = 0; i <= value.Length - 1; i++)
                {
                    wChar = Strings.Asc(Strings.Mid(value, i + 1, 1));
                    if (!(wChar >= 32 && wChar <= 126))
                    {
                        bcValue = false;
                        break;
                    }
                }

                if (bcValue)
                {
                    iChar = 0;
                    while (iChar < value.Length)
                    {
                        if (tableB)
                        {
                            if ((iChar == 0) | (iChar + 4 == value.Length))
                            {
                                wChar = 4;
                            }
                            else
                            {
                                wChar = 6;
                            }
                            wChar = IsNumber(value, iChar, wChar);
                            if (wChar < 0)
                            {
                                if (iChar == 0)
                                {
                                    newString = Strings.Chr(205).ToString();
                                }
                                else
                                {
                                    newString = newString + Strings.Chr(199).ToString();
                                }
                                tableB = false;
                            }
                            else
                            {
                                if (iChar == 0)
                                {
                                    newString = Strings.Chr(204).ToString();
                                }
                            }
                        }

                        if (!tableB)
                        {
                            wChar = 2;
                            wChar = IsNumber(value, iChar, wChar);
                            if (wChar < 0)
                            {
                                wChar = (int)Math.Round(Conversion.Val(Strings.Mid(value, iChar + 1, 2)));
                                wChar = wChar < 95 ? wChar + 32 : wChar + 100;
                                newString = newString + Strings.Chr(wChar).ToString();
                                iChar = iChar + 2;
                            }
                            else
                            {
                                newString = newString + Strings.Chr(200).ToString();
                                tableB = true;
                            }
                        }

                        if (tableB)
                        {
                            newString = newString + Strings.Mid(value, iChar + 1, 1);
                            iChar = iChar + 1;
                        }
                    }

                    weightedTotal = 0;
                    for (int i = 0; i <= Strings.Len(newString) - 1; i++)
                    {
                        wChar = Strings.Asc(Strings.Mid(newString, i + 1, 1));
                        wChar = wChar < 127 ? wChar - 32 : wChar - 100;
                        if (i == 0)
                        {
                            weightedTotal = wChar;
                        }
                        else
                        {
                            weightedTotal = (i * wChar + weightedTotal) % 103;
                        }
                    }
                    weightedTotal = weightedTotal < 95 ? weightedTotal + 32 : weightedTotal + 100;
                    newString = newString + Strings.Chr(weightedTotal).ToString() + Strings.Chr(206).ToString();
                }
            }

            return newString;
        }

        static int IsNumber(string InputValue, int CharPos, int MinCharPos)
        {
            MinCharPos = MinCharPos - 1;
            if ((CharPos + MinCharPos) < InputValue.Length)
            {
                while (MinCharPos >= 0)
                {
                    if (char.Parse(InputValue.Substring(CharPos + MinCharPos, 1)) < '0' || char.Parse(InputValue.Substring(CharPos + MinCharPos, 1)) > '9')
                        break;

                    MinCharPos = MinCharPos - 1;
                }
            }
            return MinCharPos;
        }

    }
}
