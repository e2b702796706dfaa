// Stand-in for iTextSharp 5's iTextSharp.text.pdf.PdfReader (not served here): opens the PDF with PdfPig.
using UglyToad.PdfPig;

namespace iTextSharp.text.pdf
{
    /// <summary>
    /// A PDF opened for reading; pages are numbered from 1, as in iTextSharp.
    /// </summary>
    public class PdfReader : IDisposable
    {
        internal PdfDocument Document { get; }

        public PdfReader(Stream stream)
        {
            MemoryStream copy = new MemoryStream();
            stream.CopyTo(copy);
            Document = PdfDocument.Open(copy.ToArray());
        }

        public int NumberOfPages => Document.NumberOfPages;

        public void Dispose() => Document.Dispose();
    }
}
