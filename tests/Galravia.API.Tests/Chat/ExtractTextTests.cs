/*
 * Checks that ExtractTextAsync picks a reader by the file's extension and returns its text. Each
 * test builds a real document in memory with its own library: plain text, a two-page PDF, a Word
 * file, a workbook and a slide deck. It wraps the bytes as an uploaded file and compares the exact
 * string that comes back, including how pieces are joined. Extensions outside the handled set must
 * raise a plain Exception with a fixed message.
 */
using System.Text;
using ClosedXML.Excel;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using Galravia.API.DataAccessLayer.AIChatBot;
using Microsoft.AspNetCore.Http;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;
using static Galravia.API.Tests.TestConfig;
using A = DocumentFormat.OpenXml.Drawing;
using P = DocumentFormat.OpenXml.Presentation;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Galravia.API.Tests.Chat
{
    /// <summary>
    /// ExtractTextAsync on files made here: each type read by its library, a PDF through the iTextSharp stand-in.
    /// </summary>
    public class ExtractTextTests
    {
        private readonly AIChatBotDataAccessLayer dal = Create<AIChatBotDataAccessLayer>();

        /// <summary>
        /// Only the file name varies between calls; its extension chooses the reader, while the
        /// form field name stays "file". The stream starts at offset 0 and spans the whole array.
        /// </summary>
        private Task<string> Extract(string name, byte[] bytes) => dal.ExtractTextAsync(new FormFile(new MemoryStream(bytes), 0, bytes.Length, "file", name));

        [Fact]
        public async Task TextAndPdfPagesAreReadInOrderWhateverTheExtensionCase()
        {
            // The non-ASCII letters check that text files are decoded as UTF-8 and returned
            // unchanged, with no trimming or added line breaks.
            Assert.Equal("Grüße, loops", await Extract("notes.txt", Encoding.UTF8.GetBytes("Grüße, loops")));

            using PdfDocumentBuilder builder = new PdfDocumentBuilder();
            var font = builder.AddStandard14Font(Standard14Font.Helvetica);
            builder.AddPage(595, 842).AddText("Page one text", 12, new UglyToad.PdfPig.Core.PdfPoint(50, 700), font);
            builder.AddPage(595, 842).AddText("Page two", 12, new UglyToad.PdfPig.Core.PdfPoint(50, 700), font);
            // The upper-case ".PDF" shows the extension match ignores case. The two pages come
            // back concatenated with no separator, in page order.
            Assert.Equal("Page one textPage two", await Extract("Guide.PDF", builder.Build()));
        }

        [Fact]
        public async Task OfficeFilesAreReadAsTheirText()
        {
            using (MemoryStream docx = new MemoryStream())
            {
                // The document must be disposed before ToArray, so that the package is written
                // into the stream. Reading it inside this block would give incomplete bytes.
                using (var doc = WordprocessingDocument.Create(docx, WordprocessingDocumentType.Document))
                {
                    doc.AddMainDocumentPart().Document = new W.Document(new W.Body(
                        new W.Paragraph(new W.Run(new W.Text("First line"))), new W.Paragraph(new W.Run(new W.Text("Second")))));
                }
                // Paragraph texts are concatenated with nothing between them, so "First line" and
                // "Second" meet directly.
                Assert.Equal("First lineSecond", await Extract("a.docx", docx.ToArray()));
            }

            using (MemoryStream xlsx = new MemoryStream())
            {
                using (var book = new XLWorkbook())
                {
                    var sheet = book.AddWorksheet("One");
                    sheet.Cell("A1").Value = "Name";
                    sheet.Cell("B1").Value = "Score";
                    sheet.Cell("A2").Value = 42;
                    book.AddWorksheet("Two").Cell("A1").Value = "ignored";
                    book.SaveAs(xlsx);
                }
                // Only the first sheet is read: its cells come out in row order joined by single
                // spaces. The number 42 appears as text, and the second sheet's "ignored" is
                // absent.
                Assert.Equal("Name Score 42", await Extract("b.xlsx", xlsx.ToArray()));
            }

            using (MemoryStream pptx = new MemoryStream())
            {
                using (var deck = PresentationDocument.Create(pptx, PresentationDocumentType.Presentation))
                {
                    var presentation = deck.AddPresentationPart();
                    presentation.Presentation = new P.Presentation(new P.SlideIdList());
                    // Slide ids start at 256 because the Open XML format does not allow lower
                    // slide ids. Each slide takes the next value.
                    uint id = 256;
                    foreach (string[] texts in new[] { new[] { "Title", "Point" }, new[] { "End" } })
                    {
                        var slide = presentation.AddNewPart<SlidePart>();
                        slide.Slide = new P.Slide(new P.CommonSlideData(new P.ShapeTree(texts.Select(t =>
                            new P.Shape(new P.TextBody(new A.BodyProperties(), new A.Paragraph(new A.Run(new A.Text(t)))))))));
                        presentation.Presentation.SlideIdList.Append(new P.SlideId { Id = id++, RelationshipId = presentation.GetIdOfPart(slide) });
                    }
                }
                // Unlike Word paragraphs, slide texts are joined by single spaces, both within a
                // slide ("Title Point") and across slides ("End").
                Assert.Equal("Title Point End", await Extract("c.pptx", pptx.ToArray()));
            }
        }

        [Theory]
        [InlineData("data.csv")]
        [InlineData("noextension")]
        public async Task AnyOtherFileIsRefused(string name)
        {
            // xUnit's ThrowsAsync matches the exact type, so this passes only when the base
            // Exception itself is thrown, not a subclass. The name without an extension is refused
            // in the same way as ".csv".
            var error = await Assert.ThrowsAsync<Exception>(() => Extract(name, new byte[] { 1, 2 }));
            Assert.Equal("Unsupported file type.", error.Message);
        }
    }
}
