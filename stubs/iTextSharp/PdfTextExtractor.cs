// Stand-in for iTextSharp 5's iTextSharp.text.pdf.parser.PdfTextExtractor (not served here): PdfPig reads the page text.
using UglyToad.PdfPig.DocumentLayoutAnalysis.TextExtractor;

namespace iTextSharp.text.pdf.parser
{
    public static class PdfTextExtractor
    {
        /// <summary>
        /// The text of one page (numbered from 1) in content order, lines separated by "\n".
        /// </summary>
        public static string GetTextFromPage(PdfReader reader, int pageNumber)
        {
            return ContentOrderTextExtractor.GetText(reader.Document.GetPage(pageNumber));
        }
    }
}
