// Stand-in for Aspose.Pdf, which no registry here serves: only the members the program calls.
// PdfPig reads the pages; see Text.cs, Devices.cs and Facades.cs for the rest.
using System;
using System.IO;
using System.Linq;
using System.Text;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Content;
using Aspose.Pdf.Text;

namespace Aspose.Pdf
{
    public enum SaveFormat
    {
        TeX
    }

    public class Document : IDisposable
    {
        private readonly PdfDocument pdf;

        public Document(string filename)
        {
            FileName = filename;
            pdf = PdfDocument.Open(filename);
            Pages = new PageCollection(pdf);
        }

        public string FileName { get; }

        public PageCollection Pages { get; }

        /// <summary>
        /// Writes a LaTeX document with each page's text, special characters escaped and
        /// \newpage between pages.
        /// </summary>
        public void Save(string outputFileName, SaveFormat format)
        {
            // This stub ignores the format argument and always writes plain LaTeX from each page's
            // raw text lines. Aspose.Pdf's Document.Save converts to whichever SaveFormat it is
            // given.
            var pages = pdf.GetPages().Select(page =>
            {
                var absorber = new TextAbsorber(new TextExtractionOptions(TextExtractionOptions.TextFormattingMode.Raw));
                absorber.Visit(page);
                return string.Join("\n\n", absorber.Text.Split('\n').Where(l => l.Trim().Length > 0).Select(EscapeTeX));
            });
            File.WriteAllText(outputFileName, "\\documentclass{article}\n\\begin{document}\n"
                + string.Join("\n\\newpage\n", pages) + "\n\\end{document}\n");
        }

        private static string EscapeTeX(string line)
        {
            var tex = new StringBuilder();
            foreach (char c in line.TrimEnd())
            {
                switch (c)
                {
                    case '\\': tex.Append("\\textbackslash{}"); break;
                    case '~': tex.Append("\\textasciitilde{}"); break;
                    case '^': tex.Append("\\textasciicircum{}"); break;
                    case '&': case '%': case '$': case '#': case '_': case '{': case '}':
                        tex.Append('\\').Append(c); break;
                    default: tex.Append(c); break;
                }
            }
            return tex.ToString();
        }

        public void Dispose()
        {
            pdf.Dispose();
        }
    }

    public class PageCollection
    {
        private readonly PdfDocument pdf;

        internal PageCollection(PdfDocument pdf)
        {
            this.pdf = pdf;
        }

        public void Accept(TextAbsorber visitor)
        {
            foreach (Page page in pdf.GetPages())
            {
                visitor.Visit(page);
            }
        }
    }
}
