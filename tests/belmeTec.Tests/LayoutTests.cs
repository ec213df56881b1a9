using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace belmeTec.Tests
{
    public class LayoutTests
    {
        [Fact]
        public void ConfigureBatchToolArrangesFormInResizableTable()
        {
            using (var form = new Form { ClientSize = new Size(800, 600) })
            {
                var menu = new MenuStrip();
                var workspace = new GroupBox();
                var left = new GroupBox { Size = new Size(400, 150) };
                var right = new GroupBox { Size = new Size(300, 170) };
                var progress = new ProgressBar { Height = 30 };
                var path = new TextBox { Location = new Point(10, 20), Width = 200 };
                var browse = new Button { Location = new Point(300, 20) };
                var caption = new Button { Location = new Point(10, 60) };
                left.Controls.AddRange(new Control[] { path, browse, caption });
                form.Controls.AddRange(new Control[] { workspace, left, right, progress, menu });

                ResponsiveFormLayout.ConfigureBatchTool(form, workspace, left, right, progress, 90F);

                var root = (TableLayoutPanel)form.Controls["responsiveRootLayout"];
                Assert.Equal(new Rectangle(0, menu.Bottom, form.ClientSize.Width, form.ClientSize.Height - menu.Bottom), root.Bounds);
                Assert.Equal(DockStyle.Top, menu.Dock);
                Assert.Equal(FormBorderStyle.Sizable, form.FormBorderStyle);
                Assert.Equal(3, root.RowStyles.Count);
                Assert.Equal(178F, root.RowStyles[1].Height);
                Assert.Equal(36F, root.RowStyles[2].Height);
                Assert.Same(workspace, root.GetControlFromPosition(0, 0));
                Assert.Same(progress, root.GetControlFromPosition(0, 2));
                var settings = (TableLayoutPanel)root.GetControlFromPosition(0, 1);
                Assert.Equal(80F, settings.ColumnStyles[0].Width);
                Assert.Equal(20F, settings.ColumnStyles[1].Width);
                Assert.Same(right, settings.GetControlFromPosition(1, 0));
                Assert.All(new Control[] { workspace, left, right, progress }, control => Assert.Equal(DockStyle.Fill, control.Dock));
                Assert.Equal(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right, path.Anchor);
                Assert.Equal(AnchorStyles.Top | AnchorStyles.Right, browse.Anchor);
                Assert.Equal(AnchorStyles.Top | AnchorStyles.Left, caption.Anchor);

                Assert.Throws<ArgumentNullException>(() => ResponsiveFormLayout.ConfigureBatchTool(form, workspace, null, right, progress, 50F));
            }
        }
    }
}
