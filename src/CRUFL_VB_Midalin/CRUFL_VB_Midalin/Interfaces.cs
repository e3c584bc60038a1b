/*
 * Declares the dual COM interface that Functions implements, covering currency symbols, image
 * download, scaling and size checks, UPC image rendering, index-file appends, margin math and Code
 * 128 strings. The image and download members return a temp file path.
 */
using System;
using System.IO;
using System.Web;
using System.Drawing;
using System.Runtime.InteropServices;

namespace CRUFL_VB_Midalin
{
    /// <summary>
    /// The interface for CRUFL_VB_Midalin Image Function.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("58BF614D-CCAD-45ba-8569-FA5C13DF7E53")]
    public interface IFunctions
    {
        /// <summary>
        /// Return Valuta Char
        /// </summary>
        string ValutaChar(string ISO);

        /// <summary>
        /// Test Return
        /// </summary>
        string ReturnTest();

        /// <summary>
        /// Download File from URL (return full filepath)
        /// </summary>
        string UrlImage(string Url);

        /// <summary>
        /// Make UPC Barcode Image
        /// </summary>
        string UpcBarcodeImage(string Barcode, int FontSize, int MaxHeight);

        /// <summary>
        /// Scale Image (return full filepath)
        /// </summary>
        string ScaleImage(string Path, int MaxWidth, int MaxHeight);

        /// <summary>
        /// Width of Image
        /// </summary>
        int ImageWidth(string Path);

        /// <summary>
        /// Height of Image
        /// </summary>
        int ImageHeight(string Path);

        /// <summary>
        /// Return TempfileName with path
        /// </summary>
        string ReturnTempFileName();
        int AddToIndexFile(string File, int Page, string[] Descriptions);
        /// <summary>
        /// Computes (VerkoopWaarde - InkoopWaarde) / VerkoopWaarde * 100, rounded to 2 decimals;
        /// for example, 60 and 100 give 40.
        /// </summary>
        double MargePercentage(double InkoopWaarde, double VerkoopWaarde);
        /// <summary>
        /// Returns an empty string for empty input or any character outside codes 32 to 126.
        /// Otherwise it packs runs of digits two per character and ends with a check character and
        /// a closing character.
        /// </summary>
        string StringToBarcode128(string value);
    }
}
