// Stand-in for Aspose.Pdf's text extraction: Raw gives each page's text in the order it is
// drawn, Pure lays each line out at its height with words at their place, padded with spaces.
using System;
using System.Linq;
using System.Text;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.DocumentLayoutAnalysis.TextExtractor;

namespace Aspose.Pdf.Text
{
    public class TextExtractionOptions
    {
        public enum TextFormattingMode
        {
            Pure,
            Raw
        }

        public TextExtractionOptions(TextFormattingMode formattingMode)
        {
            FormattingMode = formattingMode;
        }

        public TextFormattingMode FormattingMode { get; set; }
    }

    public class TextAbsorber
    {
        private readonly StringBuilder text = new StringBuilder();

        public TextAbsorber(TextExtractionOptions extractionOptions)
        {
            ExtractionOptions = extractionOptions;
        }

        public TextExtractionOptions ExtractionOptions { get; set; }

        public string Text
        {
            get { return text.ToString(); }
        }

        internal void Visit(Page page)
        {
            if (text.Length > 0)
            {
                text.Append('\n');
            }
            text.Append(ExtractionOptions.FormattingMode == TextExtractionOptions.TextFormattingMode.Raw
                ? ContentOrderTextExtractor.GetText(page)
                : Layout(page));
        }

        private static string Layout(Page page)
        {
            var words = page.GetWords().Where(w => w.Letters.Count > 0).ToList();
            if (words.Count == 0)
            {
                return "";
            }
            // one column of text is the mean advance of a letter on the page
            double column = words.SelectMany(w => w.Letters).Average(l => l.Width);
            var lines = words.GroupBy(w => Math.Round(w.Letters[0].StartBaseLine.Y))
                .OrderByDescending(line => line.Key)
                .Select(line =>
                {
                    var row = new StringBuilder();
                    foreach (Word word in line.OrderBy(w => w.BoundingBox.Left))
                    {
                        int at = (int)Math.Round(word.BoundingBox.Left / column);
                        row.Append(' ', Math.Max(row.Length == 0 ? 0 : 1, at - row.Length)).Append(word.Text);
                    }
                    return row.ToString();
                });
            return string.Join("\n", lines);
        }
    }
}
