/*
 * Collects what the user adds to an error report. TakeScreenshot captures a screen as PNG bytes
 * and replaces any earlier Screenshot value.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ErrorReporter.ReportWindow
{
  public class ErrorReportUserData
  {
    public byte[] Screenshot { get; set; }

    public string Comment { get; set; }

    public string ContactInfo { get; set; }

    public void TakeScreenshot ()
    {
      // Only the display that contains point (0,0) is captured, not the whole virtual desktop.
      var bounds = Screen.GetBounds(Point.Empty);
      using (var bitmap = new Bitmap(bounds.Width, bounds.Height))
      {
        using (var g = Graphics.FromImage(bitmap))
        {
          g.CopyFromScreen(Point.Empty, Point.Empty, bounds.Size);
        }
        using (var ms = new MemoryStream())
        {
          bitmap.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
          this.Screenshot = ms.ToArray();
        }
      }
    }
  }
}
