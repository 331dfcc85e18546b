// Stands in for PdfiumViewer's PdfDocument (a wrapper of the native Pdfium renderer), which no registry
// serves. The document, its page count and its page sizes are read from the PDF for real, by PdfPig.
// Rendering is the renderer's job: Render gives a blank white page of the asked size.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace PdfiumViewer;

public enum PdfRenderFlags
{
    None = 0
}

public sealed class PdfDocument : IDisposable
{
    private readonly UglyToad.PdfPig.PdfDocument document;

    private PdfDocument(UglyToad.PdfPig.PdfDocument document)
    {
        this.document = document;
        PageSizes = new PageSizeList(document);
    }

    public static PdfDocument Load(string path)
    {
        return Load(new MemoryStream(File.ReadAllBytes(path)));
    }

    public static PdfDocument Load(Stream stream)
    {
        return new PdfDocument(UglyToad.PdfPig.PdfDocument.Open(stream));
    }

    public int PageCount => document.NumberOfPages;

    /// <summary>Each page's size in points (1/72 inch), read the first time it is asked for.</summary>
    public IReadOnlyList<SizeF> PageSizes { get; }

    public Image Render(int page, float dpiX, float dpiY, bool forPrinting)
    {
        SizeF size = PageSizes[page];
        return BlankPage((int)(size.Width * dpiX / 72), (int)(size.Height * dpiY / 72), dpiX, dpiY);
    }

    public Image Render(int page, int width, int height, float dpiX, float dpiY, PdfRenderFlags flags)
    {
        if (page < 0 || page >= PageCount)
            throw new ArgumentOutOfRangeException(nameof(page));
        return BlankPage(width, height, dpiX, dpiY);
    }

    private static Image BlankPage(int width, int height, float dpiX, float dpiY)
    {
        Bitmap bitmap = new Bitmap(Math.Max(1, width), Math.Max(1, height));
        bitmap.SetResolution(dpiX, dpiY);
        using (Graphics g = Graphics.FromImage(bitmap))
            g.Clear(Color.White);
        return bitmap;
    }

    public void Dispose()
    {
        document.Dispose();
    }

    private sealed class PageSizeList : IReadOnlyList<SizeF>
    {
        private readonly UglyToad.PdfPig.PdfDocument document;
        private readonly Dictionary<int, SizeF> sizes = new Dictionary<int, SizeF>();

        internal PageSizeList(UglyToad.PdfPig.PdfDocument document)
        {
            this.document = document;
        }

        public int Count => document.NumberOfPages;

        public SizeF this[int index]
        {
            get
            {
                if (index < 0 || index >= Count)
                    throw new ArgumentOutOfRangeException(nameof(index));
                if (!sizes.TryGetValue(index, out SizeF size))
                {
                    // PdfPig numbers pages from 1.
                    UglyToad.PdfPig.Content.Page page = document.GetPage(index + 1);
                    size = new SizeF((float)page.Width, (float)page.Height);
                    sizes[index] = size;
                }
                return size;
            }
        }

        public IEnumerator<SizeF> GetEnumerator()
        {
            for (int i = 0; i < Count; i++)
                yield return this[i];
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
