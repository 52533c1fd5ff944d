/*
 * Checks that the screenshot is a PNG the size of the primary screen, and that
 * DoubleBufferedTabControl adds the composited bit to a plain TabControl's extended style.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ErrorReporter.ReportWindow;
using Xunit;

namespace ErrorReporter.Tests
{
    public class ReportWindowTests
    {
        [Fact]
        public void TakeScreenshot_StoresAPngOfTheScreen()
        {
            var userData = new ErrorReportUserData();

            userData.TakeScreenshot();

            // Decoding the bytes proves they are a real PNG; Point.Empty lies on the primary
            // screen, whose bounds give the expected size.
            using (var image = Image.FromStream(new MemoryStream(userData.Screenshot)))
            {
                Assert.Equal(ImageFormat.Png, image.RawFormat);
                Assert.Equal(Screen.GetBounds(Point.Empty).Size, image.Size);
            }
        }

        [Fact]
        public void DoubleBufferedTabControl_AddsCompositedToTheBaseStyles()
        {
            // CreateParams is protected, so it is read through reflection; GetValue still calls
            // each control's own override.
            var createParams = typeof(Control).GetProperty("CreateParams", BindingFlags.Instance | BindingFlags.NonPublic);
            var baseStyle = ((CreateParams)createParams.GetValue(new TabControl())).ExStyle;

            var style = ((CreateParams)createParams.GetValue(new DoubleBufferedTabControl())).ExStyle;

            Assert.Equal(baseStyle | 0x02000000, style);
        }
    }
}
