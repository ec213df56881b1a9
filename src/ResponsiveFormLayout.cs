/*
 * Rebuilds a batch-tool form into a resizable grid. The workspace group fills the top, the two
 * settings groups share a fixed-height middle row split by a percentage, and the progress bar sits
 * in a thin bottom row. Before the settings groups are moved, ConfigureChildAnchors anchors their
 * children by current position and size, so inputs stretch and right-side buttons follow the right
 * edge. The new root panel is added to the form and ordered against any menu strip, and layout
 * stays suspended for the whole rebuild and resumes even if a step throws.
 */
namespace belmeTec
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    internal static class ResponsiveFormLayout
    {
        public static void ConfigureBatchTool(
            Form form,
            GroupBox workspaceGroup,
            GroupBox leftSettingsGroup,
            GroupBox rightSettingsGroup,
            ProgressBar progressBar,
            float leftSettingsPercent)
        {
            if (form == null)
            {
                throw new ArgumentNullException("form");
            }

            if (workspaceGroup == null || leftSettingsGroup == null ||
                rightSettingsGroup == null || progressBar == null)
            {
                throw new ArgumentNullException("批量工具的布局控件不能为空。");
            }

            // Clamps the left column to 35–80 percent, so 90 becomes 80 and 20 becomes 35, leaving
            // the right column 20–65 percent.
            leftSettingsPercent = Math.Max(35F, Math.Min(80F, leftSettingsPercent));
            // Taken from the taller group before docking changes sizes; the extra 8 covers the
            // 4-pixel margins above and below, so groups of 120 and 140 give a 148-pixel row.
            int settingsHeight = Math.Max(leftSettingsGroup.Height, rightSettingsGroup.Height) + 8;
            // A 23-pixel bar gives 29; anything shorter than 22 still gets 28.
            int progressHeight = Math.Max(28, progressBar.Height + 6);

            // Anchors record distances to the parent's edges when set, so this runs while the
            // groups still have their current size.
            ConfigureChildAnchors(leftSettingsGroup);
            ConfigureChildAnchors(rightSettingsGroup);

            form.SuspendLayout();

            try
            {
                form.FormBorderStyle = FormBorderStyle.Sizable;
                form.MaximizeBox = true;
                form.MinimumSize = new Size(900, 600);

                workspaceGroup.Dock = DockStyle.Fill;
                workspaceGroup.Margin = new Padding(4, 4, 4, 2);

                leftSettingsGroup.Dock = DockStyle.Fill;
                leftSettingsGroup.Margin = new Padding(4);
                rightSettingsGroup.Dock = DockStyle.Fill;
                rightSettingsGroup.Margin = new Padding(4);

                progressBar.Dock = DockStyle.Fill;
                progressBar.Margin = new Padding(4, 2, 4, 4);

                TableLayoutPanel settingsLayout = new TableLayoutPanel
                {
                    Name = "responsiveSettingsLayout",
                    ColumnCount = 2,
                    RowCount = 1,
                    Dock = DockStyle.Fill,
                    Margin = Padding.Empty
                };
                settingsLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, leftSettingsPercent));
                settingsLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F - leftSettingsPercent));
                settingsLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
                settingsLayout.Controls.Add(leftSettingsGroup, 0, 0);
                settingsLayout.Controls.Add(rightSettingsGroup, 1, 0);

                TableLayoutPanel rootLayout = new TableLayoutPanel
                {
                    Name = "responsiveRootLayout",
                    ColumnCount = 1,
                    RowCount = 3,
                    Dock = DockStyle.Fill,
                    Margin = Padding.Empty,
                    Padding = Padding.Empty
                };
                rootLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
                rootLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
                // The two absolute rows keep their heights and the percent row above gives or
                // takes all remaining height on resize.
                rootLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, settingsHeight));
                rootLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, progressHeight));
                // Adding a control to a table panel moves it out of its previous parent, here the
                // form.
                rootLayout.Controls.Add(workspaceGroup, 0, 0);
                rootLayout.Controls.Add(settingsLayout, 0, 1);
                rootLayout.Controls.Add(progressBar, 0, 2);

                form.Controls.Add(rootLayout);

                MenuStrip mainMenu = form.MainMenuStrip;

                // Falls back to the first MenuStrip among the form's controls when none is
                // assigned as the main menu.
                if (mainMenu == null)
                {
                    foreach (Control child in form.Controls)
                    {
                        mainMenu = child as MenuStrip;

                        if (mainMenu != null)
                        {
                            break;
                        }
                    }
                }

                if (mainMenu != null)
                {
                    mainMenu.Dock = DockStyle.Top;
                    // Docking runs from the last child to the first, so the fill layout stands
                    // before the menu and takes the area below it.
                    form.Controls.SetChildIndex(rootLayout, 0);
                    form.Controls.SetChildIndex(mainMenu, 1);
                }
                else
                {
                    // Index 0 is docked last, so the fill panel takes whatever space other docked
                    // controls leave.
                    form.Controls.SetChildIndex(rootLayout, 0);
                }
            }
            finally
            {
                // Passing true runs the pending layout at once, so the new grid sizes itself
                // immediately.
                form.ResumeLayout(true);
            }
        }

        private static void ConfigureChildAnchors(Control parent)
        {
            // Floored at 1 pixel; for a width of 400, buttons count as right-side from Left 180
            // and labels as wide from Width 200.
            int width = Math.Max(1, parent.ClientSize.Width);

            foreach (Control child in parent.Controls)
            {
                // Docked children are left alone because setting Anchor clears Dock.
                if (child.Dock != DockStyle.None)
                {
                    continue;
                }

                bool isTextInput = child is TextBox || child is ComboBox;
                bool isActionButton = (child is Button || child is LinkLabel) && child.Left >= width * 0.45;
                bool isResultLabel = child is Label && child.Width >= width * 0.5;

                // Controls matching none of these rules keep their existing anchors.
                if (isTextInput || isResultLabel)
                {
                    child.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                }
                else if (isActionButton)
                {
                    child.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                }
            }
        }
    }
}
