/*
 * Builds a closed GDI+ outline of a rectangle with all, some or none of its corners rounded.
 * CreatePath keeps no state, and each call returns a new GraphicsPath that the caller owns and
 * must dispose.
 */
using System.Drawing.Drawing2D;
using System.Drawing;

namespace PDFtoTxt
{
    public static class GraphicsPathHelper
    {
        public static GraphicsPath CreatePath(Rectangle rect, int radius, RoundStyle style, bool correction)
        {
            GraphicsPath m_graphicsPath = new GraphicsPath();
            // With correction on, right and bottom coordinates move in by one pixel.
            // Rectangle.Right and Bottom lie one pixel past the last covered pixel, so a stroked
            // outline would otherwise spill outside rect.
            int corrVal = correction ? 1 : 0;
            switch (style)
            {
                case RoundStyle.None:
                    m_graphicsPath.AddRectangle(rect);
                    break;

                case RoundStyle.All:
                    // radius is passed as the arc's width and height, so the visible corner radius
                    // is half of it. Angles run clockwise from the positive x axis, so 180
                    // sweeping 90 is the top-left corner. Example: rect (0,0,100,40), radius 10,
                    // correction on: the top-right arc box starts at x 89, y 0.
                    m_graphicsPath.AddArc(rect.X, rect.Y, radius, radius, 180, 90);
                    m_graphicsPath.AddArc(rect.Right - radius - corrVal, rect.Y, radius, radius, 270, 90);
                    m_graphicsPath.AddArc(rect.Right - radius - corrVal, rect.Bottom - radius - corrVal, radius, radius, 0, 90);
                    m_graphicsPath.AddArc(rect.X, rect.Bottom - radius - corrVal, radius, radius, 90, 90);
                    break;

                case RoundStyle.Left:
                    m_graphicsPath.AddArc(rect.X, rect.Y, radius, radius, 180, 90);
                    // Segments added to one figure are joined by straight lines, so the order of
                    // arcs and lines sets the outline. The top and bottom edges here come from
                    // that joining.
                    m_graphicsPath.AddLine(rect.Right - corrVal, rect.Y, rect.Right - corrVal, rect.Bottom - corrVal);
                    m_graphicsPath.AddArc(rect.X, rect.Bottom - radius - corrVal, radius, radius, 90, 90);
                    break;

                case RoundStyle.Right:
                    m_graphicsPath.AddArc(rect.Right - radius - corrVal, rect.Y, radius, radius, 270, 90);
                    m_graphicsPath.AddArc(rect.Right - radius - corrVal, rect.Bottom - radius - corrVal, radius, radius, 0, 90);
                    m_graphicsPath.AddLine(rect.X, rect.Bottom - corrVal, rect.X, rect.Y);
                    break;

                case RoundStyle.Top:
                    m_graphicsPath.AddArc(rect.X, rect.Y, radius, radius, 180, 90);
                    m_graphicsPath.AddArc(rect.Right - radius - corrVal, rect.Y, radius, radius, 270, 90);
                    m_graphicsPath.AddLine(rect.Right - corrVal, rect.Bottom - corrVal, rect.X, rect.Bottom - corrVal);
                    break;

                case RoundStyle.Bottom:
                    // The arcs run from the bottom-right corner to the bottom-left corner. The top
                    // line then continues the figure, and the closing edge returns to the first
                    // arc.
                    m_graphicsPath.AddArc(rect.Right - radius - corrVal, rect.Bottom - radius - corrVal, radius, radius, 0, 90);
                    m_graphicsPath.AddArc(rect.X, rect.Bottom - radius - corrVal, radius, radius, 90, 90);
                    m_graphicsPath.AddLine(rect.X, rect.Y, rect.Right - corrVal, rect.Y);
                    break;

                case RoundStyle.BottomLeft:
                    m_graphicsPath.AddArc(rect.X, rect.Bottom - radius - corrVal, radius, radius, 90, 90);
                    m_graphicsPath.AddLine(rect.X, rect.Y, rect.Right - corrVal, rect.Y);
                    m_graphicsPath.AddLine(rect.Right - corrVal, rect.Y, rect.Right - corrVal, rect.Bottom - corrVal);
                    break;

                case RoundStyle.BottomRight:
                    m_graphicsPath.AddArc(rect.Right - radius - corrVal, rect.Bottom - radius - corrVal, radius, radius, 0, 90);
                    m_graphicsPath.AddLine(rect.X, rect.Bottom - corrVal, rect.X, rect.Y);
                    m_graphicsPath.AddLine(rect.X, rect.Y, rect.Right - corrVal, rect.Y);
                    break;
            }
            // CloseFigure adds the last edge back to the figure's first point. A style value that
            // no case matches leaves the path without points.
            m_graphicsPath.CloseFigure();

            return m_graphicsPath;
        }
    }
}
