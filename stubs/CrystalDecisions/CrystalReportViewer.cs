// Stand-in for the report engine's viewer control: the engine cannot be had here, so this plain
// control shows each page's text and holds only the members that the report viewer calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;

namespace CrystalDecisions.Windows.Forms
{
    public enum ToolPanelViewType
    {
        None
    }

    /// <summary>
    /// Holds a tab control whose one tab shows the current page's text.
    /// </summary>
    public class PageView : Panel
    {
        readonly TextBox _pageText = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill };

        public PageView()
        {
            BackColor = SystemColors.ControlDark;
            TabPage page = new TabPage("Main Report");
            page.Controls.Add(_pageText);
            TabControl tabControl = new TabControl { Dock = DockStyle.Fill };
            tabControl.TabPages.Add(page);
            Controls.Add(tabControl);
        }

        internal TextBox PageText
        {
            get { return _pageText; }
        }
    }

    /// <summary>
    /// Shows a report's pages: a tool strip with the page and zoom buttons, the page view, and a
    /// status line saying "Page n of m".
    /// </summary>
    public class CrystalReportViewer : UserControl
    {
        readonly ToolStrip _toolStrip = new ToolStrip();
        readonly PageView _pageView = new PageView();
        readonly Label _statusLine = new Label { TextAlign = ContentAlignment.MiddleLeft };
        object _reportSource;
        List<string> _pages = new List<string>();
        int _pageNumber = 1;
        bool _displayToolbar = true;
        bool _displayStatusBar = true;
        bool _displayBackgroundEdge;

        public CrystalReportViewer()
        {
            _toolStrip.Items.Add(new ToolStripButton("<", null, (s, e) => ShowNthPage(_pageNumber - 1)) { ToolTipText = "Previous Page" });
            _toolStrip.Items.Add(new ToolStripButton(">", null, (s, e) => ShowNthPage(_pageNumber + 1)) { ToolTipText = "Next Page" });
            ToolStripDropDownButton zoom = new ToolStripDropDownButton("Zoom") { ToolTipText = "Zoom" };
            foreach (int percent in new[] { 75, 100, 150 })
                zoom.DropDownItems.Add(percent + "%", null, (s, e) => Zoom(percent));
            zoom.DropDownItems.Add("Customize...");
            _toolStrip.Items.Add(zoom);

            Controls.Add(_toolStrip);
            Controls.Add(_pageView);
            Controls.Add(_statusLine);
            DisplayBackgroundEdge = true;
            ShowNthPage(1);
        }

        public int ActiveViewIndex { get; set; }

        public bool ShowCloseButton { get; set; }

        public bool ShowCopyButton { get; set; }

        public bool ShowGroupTreeButton { get; set; }

        public bool ShowLogo { get; set; }

        public bool ShowParameterPanelButton { get; set; }

        public bool ShowRefreshButton { get; set; }

        public ToolPanelViewType ToolPanelView { get; set; }

        public int AllowedExportFormats { get; set; }

        public bool EnableDrillDown { get; set; } = true;

        /// <summary>
        /// A ReportDocument set here is shown from its page 1.
        /// </summary>
        public object ReportSource
        {
            get { return _reportSource; }
            set
            {
                _reportSource = value;
                ReportDocument document = value as ReportDocument;
                _pages = document == null ? new List<string>() : document.GetPages();
                ShowNthPage(1);
            }
        }

        public bool DisplayToolbar
        {
            get { return _displayToolbar; }
            set { _displayToolbar = _toolStrip.Visible = value; PerformLayout(); }
        }

        public bool DisplayStatusBar
        {
            get { return _displayStatusBar; }
            set { _displayStatusBar = _statusLine.Visible = value; PerformLayout(); }
        }

        public bool DisplayBackgroundEdge
        {
            get { return _displayBackgroundEdge; }
            set { _displayBackgroundEdge = value; _pageView.Padding = new Padding(value ? 8 : 0); PerformLayout(); }
        }

        /// <summary>
        /// Shows page n, kept within the report's pages.
        /// </summary>
        public void ShowNthPage(int pageNumber)
        {
            _pageNumber = Math.Max(1, Math.Min(pageNumber, _pages.Count));
            _pageView.PageText.Text = _pages.Count == 0 ? "" : _pages[_pageNumber - 1];
            _statusLine.Text = string.Format("Page {0} of {1}", _pageNumber, _pages.Count);
        }

        /// <summary>
        /// Scales the page's text to the percent given, 25 at the least.
        /// </summary>
        public void Zoom(int percent)
        {
            _pageView.PageText.Font = new Font(FontFamily.GenericMonospace, 9f * Math.Max(percent, 25) / 100);
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            int top = _displayToolbar ? _toolStrip.PreferredSize.Height : 0;
            int bottom = _displayStatusBar ? _statusLine.PreferredHeight : 0;
            SuspendLayout();
            _toolStrip.SetBounds(0, 0, ClientSize.Width, top);
            _pageView.SetBounds(0, top, ClientSize.Width, Math.Max(0, ClientSize.Height - top - bottom));
            _statusLine.SetBounds(0, ClientSize.Height - bottom, ClientSize.Width, bottom);
            ResumeLayout(false);
        }
    }
}
