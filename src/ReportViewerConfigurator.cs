using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

namespace ZzzPatReportViewer
{
    /// <summary>
    /// This class is used to manage the report viewer
    /// </summary>
    public class ReportViewerConfigurator
    {
        CrystalDecisions.Windows.Forms.CrystalReportViewer _crystalReportViewer = null;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="crystalReportViewer">The viewer control</param>
        public ReportViewerConfigurator(CrystalDecisions.Windows.Forms.CrystalReportViewer crystalReportViewer)
        {
            _crystalReportViewer = crystalReportViewer;
        }

        /// <summary>
        /// The viewer control configurator. 
        /// </summary>
        /// <param name="report">The report whose settings configure the viewer</param>
        public void Configure(Reports.Report report)
        {
            // Export formats are set first, whatever the report's own settings are.
            SetExportFormats();

            if (!report.ShowTabControl)
                HideTabControl();

            if (!report.EnableDrillDown)
                DisableSubreportDrilldown();

            // this should be after FindToolStrip(); since addind a button affects the toolStrip.Items indexes
            if (report.ShowToolbar)
            {
                // This only checks that Outlook is registered; whether it is running is checked
                // when the button is clicked.
                if (IsOutlookInstalled())
                    AddSendEmailButton();

                DisableCustomZoom();
            }
            else
                _crystalReportViewer.DisplayToolbar = false;

            if (!report.ShowStatusBar)
                _crystalReportViewer.DisplayStatusBar = false;
            if (!report.ShowBackgroundEdge)
                _crystalReportViewer.DisplayBackgroundEdge = false;

            // ParentForm is used only when AdjustReportSize is set, and by then the viewer must
            // already sit on a form.
            Form parentForm = _crystalReportViewer.ParentForm;
            if (report.AdjustReportSize)
            {
                // A fixed border and no maximize or minimize box keep the window at ReportSize.
                // The border is set first, since changing it keeps the client size and so
                // changes the window size.
                parentForm.FormBorderStyle = FormBorderStyle.FixedSingle;
                parentForm.Size = report.ReportSize;
                parentForm.MaximizeBox = false;
                parentForm.MinimizeBox = false;
            }
        }

        private void SetViewerControlSize()
        {
            _crystalReportViewer.Zoom(1);
        }

        /// <summary>
        /// This function hides the tab control on the toolbar. This tab control contains two tabs: Document Map, 
        /// and Group Tree. We want to hide it, because we support only sub-reports drill down and not Group Tree.
        /// Note that we don't remove the "Group Tree" button in the tool strip, we only hide it's tab.
        /// </summary>
        private void HideTabControl()
        {
            foreach (System.Windows.Forms.Control c in _crystalReportViewer.Controls)
            {

                if (c is CrystalDecisions.Windows.Forms.PageView)
                {
                    CrystalDecisions.Windows.Forms.PageView pageView = (CrystalDecisions.Windows.Forms.PageView)c;
                    foreach (System.Windows.Forms.Control pc in pageView.Controls)
                    {
                        if (pc is System.Windows.Forms.TabControl)
                        {
                            System.Windows.Forms.TabControl tabControl = (System.Windows.Forms.TabControl)pc;
                            // The tab control stays in the page view; a fixed 1-pixel header size
                            // collapses its tabs out of sight.
                            tabControl.ItemSize = new Size(0, 1);
                            tabControl.SizeMode = TabSizeMode.Fixed;
                        }
                    }
                }
            }
        }

        private void SetExportFormats()
        {
            string allFormats = ConfigurationManager.AppSettings["AllExportFormats"];
            string rptFormat = ConfigurationManager.AppSettings["RptExportFormat"];

            int flags;
            // Only the exact strings "true" and "1" count. "True" or "yes" select the smaller set.
            if (allFormats == "true" || allFormats == "1")
            {
                // These are bit flags for AllowedExportFormats; 1775 and 11 are the two base sets
                // used here.
                flags = 1775;
            }
            else
            {
                flags = 11;
            }

            if (rptFormat == "true" || rptFormat == "1")
            {
                // The RptExportFormat setting ORs 16 onto either base set. Because this is an OR,
                // it changes nothing when that bit is already present.
                flags |= 16;
            }

            _crystalReportViewer.AllowedExportFormats = flags;
        }

        /// <summary>
        /// Disables drill-down of subreports but leaves drill-down of group tree enabled.
        /// </summary>
        private void DisableSubreportDrilldown()
        {
            _crystalReportViewer.EnableDrillDown = false;
        }

        /// <summary>
        /// This function finds the ToolStrip of a specified control
        /// </summary>
        /// <returns>The ToolStrip containing the toolbar buttons of the viewer.</returns>
        private ToolStrip FindToolStrip()
        {
            // Only direct children are searched, and the first ToolStrip found wins; the result is
            // null when there is none.
            foreach (Control c in _crystalReportViewer.Controls)
            {
                ToolStrip toolStrip = c as ToolStrip;
                if (toolStrip != null)
                {
                    return toolStrip;
                }
            }
            return null;
        }

        /// <summary>
        /// This function disables the custom zoom 
        /// </summary>
        private void DisableCustomZoom()
        {
            ToolStrip toolStrip = FindToolStrip();
            try
            {
                // The zoom menu and its item are matched by the English texts "Zoom" and
                // "Customize...", so if they differ nothing is removed. A missing tool strip
                // throws here and is logged, leaving the toolbar as it was.
                foreach (ToolStripItem item in toolStrip.Items)
                {
                    ToolStripDropDownButton tsb = item as ToolStripDropDownButton;
                    if (tsb != null && tsb.ToolTipText == "Zoom" && tsb.DropDownItems != null)
                    {
                        ToolStripItem customZoom = null;
                        foreach (ToolStripItem subItem in tsb.DropDownItems)
                        {
                            if (subItem != null && subItem.Text == "Customize...")
                            {
                                customZoom = subItem;
                                break;
                            }
                        }
                        if (customZoom != null)
                            tsb.DropDownItems.Remove(customZoom);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error("Error in DisableCustomZoom: " + e);
            }
        }

        /// <summary>
        /// This fucntion adds a "Send Report by E-mail" button to the tool strip which contains the toolbar buttons.
        /// The button has an eamil icon
        /// </summary>
        private void AddSendEmailButton()
        {
            ToolStrip toolStrip = FindToolStrip();
            ToolStripButton emailButton = new ToolStripButton(Properties.Resources.SendEmail13);
            emailButton.ToolTipText = "Send Report by E-mail";
            emailButton.Click += new EventHandler(OnSendEmailButtonClicked);
            // Inserted at index 2, so it sits among the first toolbar items and shifts the later
            // ones along.
            toolStrip.Items.Insert(2, emailButton);
        }

        bool IsOutlookInstalled()
        {
            // Looks up the Outlook.Application ProgID; null means it is not registered on this
            // machine. Where the platform has no ProgID look-up, Outlook is taken as registered,
            // and the check for a running Outlook at the click decides.
            Type officeType;
            try
            {
                officeType = Type.GetTypeFromProgID("Outlook.Application");
            }
            catch (NotImplementedException)
            {
                return true;
            }
            
            return (officeType != null);
        }

        /// <summary>
        /// The event which is raised when the user clicks the send e-mail button
        /// </summary>
        public event EventHandler SendEmailClicked;

        /// <summary>
        /// This function is called when the user clicks the send e-mail button, 
        /// and handles the event.
        /// </summary>
        /// <param name="sender">Object that caused this event to be raised</param>
        /// <param name="args">Arguments passed by sender</param>
        private void OnSendEmailButtonClicked(object sender, EventArgs args)
        {
            try
            {
                // The delegate is copied first, so a handler removed between the check and the
                // call cannot cause a call on null. Exceptions from handlers are logged and not
                // passed back to the viewer.
                EventHandler sendEmailClicked = SendEmailClicked;
                if (sendEmailClicked != null)
                {
                    sendEmailClicked(this, new EventArgs());
                }
            }
            catch(Exception e)
            {
                Logger.Error("Could not fire ReportCommentsClicked event: " + e);
            }
        }

        /// <summary>
        /// The event which is raised when the user clicks the report comments button
        /// </summary>
        public event EventHandler ReportCommentsClicked;

        /// <summary>
        /// Adds a button for Report Comments to the Tool Strip
        /// </summary>
        private void AddReportCommentsButton()
        {
            ToolStrip toolStrip = FindToolStrip();
            ToolStripButton reportCommentsButton = new ToolStripButton("Report Comments");
            reportCommentsButton.Click += new EventHandler(OnReportCommentsClicked);
            toolStrip.Items.Add(reportCommentsButton);
        }

        /// <summary>
        /// This function is called when the user clicks the report comments button, 
        /// and handles the event.
        /// </summary>
        /// <param name="sender">Object that caused this event to be raised</param>
        /// <param name="args">Arguments passed by sender</param>
        private void OnReportCommentsClicked(object sender, EventArgs args)
        {
            MessageBox.Show("ReportCommentsButton");
            try
            {
                EventHandler reportCommentsClicked = ReportCommentsClicked;
                if (reportCommentsClicked != null)
                {
                    reportCommentsClicked(this, new EventArgs());
                }
            }
            catch (Exception e)
            {
                Logger.Error("Could not fire ReportCommentsClicked event: " + e);
            }
        }
    }
}
