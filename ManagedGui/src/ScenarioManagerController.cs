/*
 * Keeps an observable list of scenario controllers in step with a ScenarioManager, and turns the
 * selected scenarios into a multi-page PDF report using the Syncfusion PDF library. The
 * constructor creates one controller per scenario at that scenario's index in the manager and
 * subscribes to the manager's unregister event. Additions therefore go through RegisterScenario,
 * and removals come back through that event. Export runs in two steps: ExportLayoutViewsAsImage
 * fills the screenshot manager's layout images and legends, then ExportReport reads those images
 * and the chart images to draw a title page, a site and results page, and one page per selected
 * design. Both steps use one position for the view model's DesignSummaries, the controller list
 * and the screenshot arrays, so these must stay aligned. The other members name new scenarios,
 * look up controllers and create the delete and new commands on first use.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Input;
using System.Drawing;
using System.Drawing.Text;

//
// include syncfusion library
//
using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Grid;
using Syncfusion.Pdf.Tables;
using System.Data;
using System.Reflection;
using System.IO;

using ManagedCore;
using ManagedGui.ViewModels;
using ManagedLocale;
using ManagedGui.MvvmFoundation;

namespace ManagedGui
{
    /// <summary>
    /// Names the reload situations: no reload, a reload of every scenario, or a reload of one
    /// scenario.
    /// </summary>
    public enum ReloadResultsStates
    {
        NotReloading,
        ReloadingScenarios,
        ReloadingSingleScenario,
    }

    /// <summary>
    /// Owns the ScenarioManager passed to its constructor, because disposing this controller also
    /// disposes that manager.
    /// </summary>
    public class ScenarioManagerController : IDisposable
    {
        /// <summary>
        /// Translates between the manager's active scenario and the controller that wraps it, so
        /// the manager stays the only store of which scenario is active.
        /// </summary>
        public ScenarioController ActiveScenarioController
        {
            get
            {
                try
                {
                    // Returns the first controller whose Scenario is the active one by reference,
                    // or null when no controller matches.
                    return ScenarioControllers.FirstOrDefault(a => ScenarioManager.ActiveScenario == a.Scenario);
                }
                catch (Exception)
                {
                    // Any exception during the lookup is turned into a null result instead of
                    // reaching the caller.
                    return null;
                }
            }
            set
            {
                if (value == null)
                {
                    // Null clears the active scenario in the manager and stops there.
                    ScenarioManager.ActiveScenario = null;
                    return;
                }

                // Only a controller already in ScenarioControllers, compared by reference, can be
                // made active; for any other controller the list stays empty and the active
                // scenario is left unchanged.
                List<ScenarioController> scenarioControllerList = new List<ScenarioController>();
                foreach (var a in ScenarioControllers)
                {
                    if (a == value)
                    {
                        scenarioControllerList.Add(a);
                    }
                }
                if (scenarioControllerList.Count > 0)
                {
                    ScenarioManager.ActiveScenario = scenarioControllerList[0].Scenario;
                }
            }
        }
        /// <summary>
        /// Positions match the manager's scenario order, because every insertion uses the index the
        /// manager reports for that scenario.
        /// </summary>
        private readonly ObservableCollection<ScenarioController> scenarioControllers;
        private readonly ScenarioManager scenarioManager;
        public ScenarioManager ScenarioManager
        {
            get { return scenarioManager; }
        }
        public ObservableCollection<ScenarioController> ScenarioControllers
        {
            get { return scenarioControllers; }
        }

        public string DailyPowerPathFilename
        {
            // Joins the result directory and a fixed file name with no separator in between, so
            // the value from ResultPath needs a trailing directory separator to form a valid path.
            get { return PVPathSystem.ResultPath() + @"ScenarioDailyTimeSeriesResults.csv"; }
        }

        public string MonthlyPowerPathFilename
        {
            // Built the same way as the daily file name, using the same directory and a different
            // fixed file name.
            get { return PVPathSystem.ResultPath() + @"ScenarioMonthlyTimeSeriesResults.csv"; }
        }

        public void Dispose()
        {
            // The public entry point passes true, so the owned manager is disposed on the first
            // call.
            Dispose(true);
        }
        /// <summary>
        /// Set before any cleanup runs, so a second Dispose call, including one made while the
        /// manager is being disposed, does nothing.
        /// </summary>
        private bool isDisposed = false;
        protected virtual void Dispose(bool disposing)
        {
            if (!isDisposed)
            {
                isDisposed = true;
                // With disposing false nothing is released; with true the ScenarioManager given to
                // the constructor is disposed.
                if (disposing)
                {
                    // Dispose managed resources
                    ScenarioManager.Dispose();
                }
            }
        }

        /// <summary>
        /// Static, so every instance reads and writes one shared value; ExportLayoutViewsAsImage
        /// sets it to false while it captures layout images and back to true when it finishes.
        /// </summary>
        static bool addModulesInBackground = true;
        public static bool AddModulesInBackground
        {
            get { return addModulesInBackground; }
            set { addModulesInBackground = value; }
        }

        /// <summary>
        /// Shared by all instances and filled once by the static constructor; ExportReport reads it
        /// only when the UI language is Chinese.
        /// </summary>
        static readonly PrivateFontCollection pfc = new PrivateFontCollection();
        static ScenarioManagerController()
        {
            // A missing or unreadable font file is swallowed, leaving the collection empty;
            // ExportReport checks Families.Length and picks a system font in that case.
            try
            {
                pfc.AddFontFile("ItaliannoCondensed.ttf");
            }
            catch { }

        }
        public ScenarioManagerController(ScenarioManager sm)
        {
            // Each controller is inserted at the manager's index for its scenario, so controller i
            // always wraps manager scenario i; later code pairs controller i with
            // DesignSummaries[i] and with screenshot slot i.
            scenarioControllers = new ObservableCollection<ScenarioController>();
            scenarioManager = sm;
            foreach (Scenario scenario in scenarioManager.Scenarios)
            {
                int index = scenarioManager.GetIndexOfScenario(scenario);
                scenarioControllers.Insert(index, new ScenarioController(this, scenario));
            }
            // UnregisterScenario only informs the manager, and the matching controller leaves the
            // list later, when this handler runs on the manager's event.
            sm.ScenarioUnregistered += GlobalEvents_ScenarioUnregistered;
        }
        /// <summary>
        /// Captures a layout image, plus a legend image when a heat map is shown, for every
        /// selected design, and must run before ExportReport, which draws these images. Selection
        /// is read from DesignSummaries by controller position.
        /// </summary>
        public void ExportLayoutViewsAsImage(ScreenShotManager ssm, ExportPdfReportViewModel vm, int width, int height)
        {
            AddModulesInBackground = false;
            // Progress step per selected design, found by integer division over all controllers
            // rather than only the selected ones: 4 controllers give a step of 5, and 3 give 6.
            int rowCnt = 20 / ScenarioControllers.Count;
            // Saved here because the loop makes each selected scenario active in turn; it is put
            // back once the loop ends.
            Scenario activeScenario = GuiRootViewModel.Instance.ActiveScenario;
            for (int i = 0; i < ScenarioControllers.Count; i++)
            {
                if (vm.DesignSummaries[i].IsSelected)
                {
                    GuiRootViewModel.Instance.ActiveScenario = ScenarioControllers[i].Scenario;
                    // Read once per design so that making modules transparent, capturing the
                    // legend and restoring the module colours all follow the same decision.
                    bool isShowInsolHeatMap = scenarioControllers[i].MountingModelController.SelectedPvLayoutPlaneController.ProcessInsolMap;
                    // make modules become transparent when exporting layout views images
                    if (isShowInsolHeatMap)
                    {
                        // Modules are made transparent only for the capture and switched back
                        // after the legend is taken, so the on-screen view returns to its coloured
                        // state.
                        scenarioControllers[i].MountingModelController.SelectedPvLayoutPlaneController.MakeModulesTransparent(true);
                    }
                    // Stored at controller index i, not at a count of selected designs;
                    // ExportReport reads LayoutViews[i] and LayoutViewLegends[i] with the same
                    // index.
                    ssm.LayoutViews[i] = ScenarioControllers[i].MountingModelController.ExportLayoutViewAsImage(width, height);

                    if (isShowInsolHeatMap)
                    {
                        // The legend is captured at a fixed 110 by 550 pixels.
                        ssm.LayoutViewLegends[i] = ScenarioControllers[i].MountingModelController.ExportLayoutViewLegendAsImage(110, 550);

                        // set modules back to their insol colored modules
                        scenarioControllers[i].MountingModelController.SelectedPvLayoutPlaneController.MakeModulesTransparent(false);
                    }
                    // Adds the step to Progress and then passes the new total to UpdateProgress.
                    vm.UpdateProgress(vm.Progress = vm.Progress + rowCnt);
                }
            }
            GuiRootViewModel.Instance.ActiveScenario = activeScenario;
            // After all captures progress is set to 90; ExportReport later sets it to 100 when the
            // file is saved.
            vm.UpdateProgress(90);

            AddModulesInBackground = true;
        }

        public int GetIndexOfScenario(ScenarioController sc)
        {
            // Asks the manager, which holds the scenario order that the controller list mirrors.
            return ScenarioManager.GetIndexOfScenario(sc.Scenario);
        }

        public void RegisterScenario(ScenarioController scenarioController, int scenarioIndex, bool startSimThread)
        {
            // The manager registers the scenario first, because the insert position is read back
            // from the manager on the next line and the scenario must already be there.
            scenarioManager.RegisterScenario(scenarioController.Scenario, scenarioIndex, startSimThread);
            scenarioControllers.Insert(GetIndexOfScenario(scenarioController), scenarioController);
        }

        public void UnregisterScenario(ScenarioController scenarioController)
        {
            // Does not touch scenarioControllers directly; the controller is removed when the
            // manager raises ScenarioUnregistered.
            scenarioManager.UnregisterScenario(scenarioController.Scenario);
        }

        void GlobalEvents_ScenarioUnregistered(Scenario sender)
        {
            // When no controller wraps the scenario, sc is null and Remove has nothing to take out
            // of the list.
            ScenarioController sc = GetScenarioController(sender);
            scenarioControllers.Remove(sc);
        }

        public ScenarioController GetScenarioController(Scenario s)
        {
            // Linear search comparing Scenario by reference; returns the first match, or null when
            // none is found.
            foreach (var sc in scenarioControllers)
            {
                if (sc.Scenario == s)
                    return sc;
            }
            return null;
        }

        void SetTextLineAndMove(PdfGraphics graphics, string content, PdfFont font, PdfBrush brush, ref float currentHeightLocation)
        {
            // use center alignment
            SizeF textSize = font.MeasureString(content);
            // Centres the line: start x is half the client width minus half the text width.
            // Example: width 515 and text width 115 give 257.5 - 57.5 = 200.
            float textXLocation = graphics.ClientSize.Width / 2;
            float lineStartX = textXLocation - textSize.Width / 2;
            graphics.DrawString(content, font, brush, new PointF(lineStartX, currentHeightLocation));
            // Moves the shared y position down by the measured text height, so that successive
            // calls stack their lines without overlap.
            currentHeightLocation += textSize.Height;
        }

        void SetTextLineAndMoveByXLocation(PdfGraphics graphics, string content, PdfFont font, PdfBrush brush, float lineStartX, ref float currentHeightLocation)
        {
            // Same as SetTextLineAndMove, except the line starts at the given x instead of being
            // centred.
            SizeF textSize = font.MeasureString(content);
            graphics.DrawString(content, font, brush, new PointF(lineStartX, currentHeightLocation));
            currentHeightLocation += textSize.Height;
        }

        /// <summary>
        /// Builds and saves the whole PDF report. It draws a title page with client, creator and
        /// logo, then a page with site, weather, the combined chart and a month-by-design table,
        /// then one page per selected design. It expects ExportLayoutViewsAsImage to have filled
        /// the layout slots and the screenshot manager to hold the chart images.
        /// </summary>
        public void ExportReport(ScreenShotManager ssm, string filename, ExportPdfReportViewModel vm)
        {
            // Selection is matched by position: controller t is included when DesignSummaries[t]
            // is selected, so DesignSummaries needs at least as many entries as there are
            // controllers.
            List<Scenario> scenarios = ScenarioControllers.Where((t, index) => vm.DesignSummaries[index].IsSelected).Select(a =>  a.Scenario).ToList();

            if (scenarios.Count > 0)
            {
                // Usage is logged only when at least one design is selected; the document is still
                // built when none is.
                PvDesignerUsageLogging.LogDesignSummaryPdfExport(scenarios, ScenarioManager.ParentSession);
            }

            PdfDocument document = new PdfDocument();
            // Sets the calling thread's culture to the UI culture, so the date and every N0, F0
            // and F2 number below follow that language; the setting remains on the thread after
            // the method returns.
            Thread.CurrentThread.CurrentCulture = LocalizeDictionary.Instance.Culture;
            FontFamily fontFamily;
            //support 'zh' language
            if (LocalizeDictionary.Instance.Culture.TwoLetterISOLanguageName.Equals("zh"))
            {
                // For Chinese, the private font is used when it loaded and a system font found by
                // name is used otherwise; all other languages use one fixed system font.
                fontFamily = (pfc.Families.Length > 0) ? pfc.Families[0] : (new FontConverter().ConvertFromString("Arial Unicode MS") as Font).FontFamily;
            }
            else
            {
                fontFamily = (new FontConverter().ConvertFromString("Arial") as Font).FontFamily;
            }
            
            PdfBrush brush = new PdfSolidBrush(Color.Black);
            Font fontBigBoldFont = new Font(fontFamily, 24, FontStyle.Bold);
            // Each GDI+ font is wrapped as a TrueType PDF font, and passing true makes it a
            // Unicode font so that non-Latin text can be drawn.
            PdfFont pdfFontBigBoldFont = new PdfTrueTypeFont(fontBigBoldFont, true);

            Font fontMediumBoldFont = new Font(fontFamily, 16, FontStyle.Bold);
            PdfFont pdfFontMediumBoldFont = new PdfTrueTypeFont(fontMediumBoldFont, true);
            Font fontSubTitleBoldFont = new Font(fontFamily, 12, FontStyle.Bold);
            PdfFont pdfFontSubTitleBoldFont = new PdfTrueTypeFont(fontSubTitleBoldFont, true);
            Font fontHeaderBoldFont = new Font(fontFamily, 10, FontStyle.Bold);
            PdfFont pdfFontHeaderBoldFont = new PdfTrueTypeFont(fontHeaderBoldFont, true);
            Font fontRegularFont = new Font(fontFamily, 10, FontStyle.Regular);
            PdfFont pdPdfFontRegularFont = new PdfTrueTypeFont(fontRegularFont, true);
            Font fontGridHeaderBoldFont = new Font(fontFamily, 8, FontStyle.Bold);
            PdfFont pdfFontGridHeaderBoldFont = new PdfTrueTypeFont(fontGridHeaderBoldFont, true);
            Font fontGridRegularFont = new Font(fontFamily, 8, FontStyle.Regular);
            PdfFont pdPdfFontGridRegularFont = new PdfTrueTypeFont(fontGridRegularFont, true);

            
            // Bold 8-point font that the grid header style uses for its cells.
            Font fontBoldFont = new Font(fontFamily, 8, FontStyle.Bold);
            PdfFont pdfFontBoldFont = new PdfTrueTypeFont(fontBoldFont, true);
            PdfStringFormat summaryGridContentStringFormat = new PdfStringFormat
            {
                Alignment = PdfTextAlignment.Right
            };

            PdfStringFormat firstCellStringFormat = new PdfStringFormat{ Alignment = PdfTextAlignment.Center };

            // Header style shared by the summary grid and every per-design grid: bold centred text
            // on a light blue fill with a 1-point black border.
            var headerStyle = new PdfCellStyle { Font = pdfFontBoldFont };
            // Sets the format for text in cell.
            var headerFormat = new PdfStringFormat { Alignment = PdfTextAlignment.Center };
            // Applies string format for cell text in header.
            headerStyle.StringFormat = headerFormat;
            PdfPen pen = new PdfPen( Color.Black, 1f);
            var backgroundStyle = new PdfSolidBrush(Color.FromArgb(218, 229, 245));
            headerStyle.BackgroundBrush = backgroundStyle;
            headerStyle.BorderPen = pen;
            // Page coordinates
            float XLocation = 0f;
            // Both values are 0, and both are passed as the x position of left-aligned headings.
            float YLocation = 0f; 
            float cellPadding = 10f;
            // At zero, the summary grid starts at the left edge and spans the full client width.
            float gridRightPadding = 0f;

            // Title page
            PdfPage page = document.Pages.Add();
            // The HTML element carries only an empty paragraph in a 2-point font and is placed to
            // the right of the three bottom strings.
            PdfHTMLTextElement htmlContent = new PdfHTMLTextElement($"<html><body><p></p></body></html>", new PdfStandardFont(PdfFontFamily.Helvetica, 2), PdfBrushes.Blue);
            string left = ManagedLocale.Locale.LoadString("1364");
            string left2 = ManagedLocale.Locale.LoadString("3157");
            string left3 = ManagedLocale.Locale.LoadString("3158");
            string title = ManagedLocale.Locale.LoadString("3159");
            // Width of four spaces in the regular font, used as the gap between the three strings
            // on the bottom line.
            float left_1 = pdPdfFontRegularFont.MeasureString("    ").Width;
            // Total width of the three strings plus three gaps. Example: widths 100, 80 and 60
            // with a gap of 10 give 270, which becomes the x of the HTML element.
            float totalWidth = left_1 * 3 + pdPdfFontRegularFont.MeasureString(left).Width + pdfFontHeaderBoldFont.MeasureString(left2).Width + pdPdfFontRegularFont.MeasureString(left3).Width;
            htmlContent.Draw(page, new RectangleF((totalWidth), document.Pages[0].GetClientSize().Height - 50, 160, 20), new PdfMetafileLayoutFormat());
            
            var graphics = page.Graphics;
            // All three strings share one baseline 50 points above the bottom of the client area;
            // each one starts after the widths and gaps before it, so with the example widths they
            // start at 0, 110 and 200.
            graphics.DrawString(left, pdPdfFontRegularFont, brush, new PointF(0, document.Pages[0].GetClientSize().Height - 50));
            graphics.DrawString(left2, pdfFontHeaderBoldFont, brush, new PointF(pdPdfFontRegularFont.MeasureString(left).Width + left_1 * 1, document.Pages[0].GetClientSize().Height - 50));
            graphics.DrawString(left3, pdPdfFontRegularFont, brush, new PointF(pdPdfFontRegularFont.MeasureString(left).Width + pdfFontHeaderBoldFont.MeasureString(left2).Width + left_1 * 2, document.Pages[0].GetClientSize().Height - 50));

            float summaryPagePoint = 0;
            // Must run after the first page exists, because PageFooter takes its size from
            // Pages[0]; the bottom template then appears on every page of the document.
            PageFooter(document);
            // Starting y for the centred title block is 150 when the logo file exists and 270
            // otherwise, so the block starts higher when a logo will be drawn below it.
            summaryPagePoint += (File.Exists(vm.ExportPdfReportLogoPath) ? 150 : 270);
            
            SetTextLineAndMove(graphics, title, pdfFontBigBoldFont, brush, ref summaryPagePoint);
            summaryPagePoint += cellPadding;
            // The date is formatted with the culture set above.
            SetTextLineAndMove(graphics, DateTime.Now.ToShortDateString(), pdfFontSubTitleBoldFont, brush, ref summaryPagePoint);
            summaryPagePoint += 20;

            // Client information
            SetTextLineAndMove(graphics, ManagedLocale.Locale.LoadString("2931", "Client Information"), pdfFontMediumBoldFont, brush, ref summaryPagePoint);
            summaryPagePoint += cellPadding;
            // Each client field is drawn only when it is non-empty, so missing fields leave no
            // blank line.
            if (!string.IsNullOrEmpty(vm.ClientName))
            {
                SetTextLineAndMove(graphics, vm.ClientName, pdfFontSubTitleBoldFont, brush, ref summaryPagePoint);
            }
            if (!string.IsNullOrEmpty(vm.ClientAdressLineOne))
            {
                SetTextLineAndMove(graphics, vm.ClientAdressLineOne, pdfFontSubTitleBoldFont, brush, ref summaryPagePoint);
            }
            if (!string.IsNullOrEmpty(vm.ClientAdressLineTwo))
            {
                SetTextLineAndMove(graphics, vm.ClientAdressLineTwo, pdfFontSubTitleBoldFont, brush, ref summaryPagePoint);
            }

            // Joins city, state or province and postal code into one line. A space after the city
            // and a comma after the state are added only when the next part exists; city A, state
            // B and code C give A B, C.
            var clientStateAndZipCode = new StringBuilder();

            if (!string.IsNullOrEmpty(vm.ClientCity))
            {
                clientStateAndZipCode.Append(vm.ClientCity);
                if (!string.IsNullOrEmpty(vm.ClientStateProvince))
                {
                    clientStateAndZipCode.Append(@" ");
                }
            }
            if (!string.IsNullOrEmpty(vm.ClientStateProvince))
            {
                clientStateAndZipCode.Append(vm.ClientStateProvince);
                if (!string.IsNullOrEmpty(vm.ClientZipPostalCode))
                {
                    clientStateAndZipCode.Append(@", ");
                }
            }

            if (!string.IsNullOrEmpty(vm.ClientZipPostalCode))
            {
                clientStateAndZipCode.Append(vm.ClientZipPostalCode);
            }
            // The joined line is skipped when none of the three parts was given.
            if (!string.IsNullOrEmpty(clientStateAndZipCode.ToString()))
            {
                SetTextLineAndMove(graphics, clientStateAndZipCode.ToString(), pdfFontSubTitleBoldFont, brush, ref summaryPagePoint);
            }           

            if (!string.IsNullOrEmpty(vm.ClientCountry))
            {
                SetTextLineAndMove(graphics, vm.ClientCountry, pdfFontSubTitleBoldFont, brush, ref summaryPagePoint);
            }
            if (!string.IsNullOrEmpty(vm.ClientPhoneNumber))
            {
                SetTextLineAndMove(graphics, vm.ClientPhoneNumber, pdfFontSubTitleBoldFont, brush, ref summaryPagePoint);
            }

            // Double padding separates the client block from the creator block.
            summaryPagePoint += cellPadding * 2;

            // Creator information
            SetTextLineAndMove(graphics, ManagedLocale.Locale.LoadString("2950", "Creator Information"), pdfFontMediumBoldFont, brush, ref summaryPagePoint);
            summaryPagePoint += cellPadding;
            // Creator fields follow the same rule as the client fields: each one is drawn only
            // when non-empty.
            if (!string.IsNullOrEmpty(vm.CreatorName))
            {
                SetTextLineAndMove(graphics, vm.CreatorName, pdfFontSubTitleBoldFont, brush, ref summaryPagePoint);
            }
            if (!string.IsNullOrEmpty(vm.CreatorAdressLineOne))
            {
                SetTextLineAndMove(graphics, vm.CreatorAdressLineOne, pdfFontSubTitleBoldFont, brush, ref summaryPagePoint);
            }
            if (!string.IsNullOrEmpty(vm.CreatorAdressLineTwo))
            {
                SetTextLineAndMove(graphics, vm.CreatorAdressLineTwo, pdfFontSubTitleBoldFont, brush, ref summaryPagePoint);
            }


            // Built with the same joining rules as the client line above.
            var creatorStateAndZipCode = new StringBuilder();

            if (!string.IsNullOrEmpty(vm.CreatorCity))
            {
                creatorStateAndZipCode.Append(vm.CreatorCity);
                if (!string.IsNullOrEmpty(vm.CreatorStateProvince))
                {
                    creatorStateAndZipCode.Append(@" ");
                }
            }
            if (!string.IsNullOrEmpty(vm.CreatorStateProvince))
            {
                creatorStateAndZipCode.Append(vm.CreatorStateProvince);
                if (!string.IsNullOrEmpty(vm.CreatorZipPostalCode))
                {
                    creatorStateAndZipCode.Append(@", ");
                }
            }

            if (!string.IsNullOrEmpty(vm.CreatorZipPostalCode))
            {
                creatorStateAndZipCode.Append(vm.CreatorZipPostalCode);
            }
            if (!string.IsNullOrEmpty(creatorStateAndZipCode.ToString()))
            {
                SetTextLineAndMove(graphics, creatorStateAndZipCode.ToString(), pdfFontSubTitleBoldFont, brush, ref summaryPagePoint);
            }            

            if (!string.IsNullOrEmpty(vm.CreatorCountry))
            {
                SetTextLineAndMove(graphics, vm.CreatorCountry, pdfFontSubTitleBoldFont, brush, ref summaryPagePoint);
            }
            if (!string.IsNullOrEmpty(vm.CreatorPhoneNumber))
            {
                SetTextLineAndMove(graphics, vm.CreatorPhoneNumber, pdfFontSubTitleBoldFont, brush, ref summaryPagePoint);
            }
            summaryPagePoint += cellPadding;

            // The logo is drawn only when the file exists, which matches the 150-point starting y
            // chosen earlier.
            if (File.Exists(vm.ExportPdfReportLogoPath))
            {
                Image logoImage = Image.FromFile(vm.ExportPdfReportLogoPath);
                float customerImageWidth, customerImageHeigth;
                //resize the logo to fit in width = 120, height = 120
                if (logoImage.Width > logoImage.Height)
                {
                    customerImageWidth = 120;
                    customerImageHeigth = 120 / ((float)logoImage.Width / (float)logoImage.Height);
                }
                else
                {
                    customerImageWidth = 120 / ((float)logoImage.Height / (float)logoImage.Width);
                    customerImageHeigth = 120;
                }
                // The image is centred horizontally in the same way as the text lines.
                float x = graphics.ClientSize.Width / 2;
                float startX = x - customerImageWidth / 2 ;
                // The file is loaded again as a PdfBitmap for drawing; the Image loaded above is
                // used only for its dimensions.
                graphics.DrawImage(new PdfBitmap(vm.ExportPdfReportLogoPath), new PointF(startX, summaryPagePoint), new SizeF(customerImageWidth, customerImageHeigth));
            }
            
              
            // Add page
            page = document.Pages.Add();
            // Second page: site details, weather details, the combined results chart and the
            // month-by-design table, stacked from y = 0.
            graphics = page.Graphics;
            summaryPagePoint = 0;
            SetTextLineAndMoveByXLocation(graphics, ManagedLocale.Locale.LoadString("3162", "3163"), pdfFontHeaderBoldFont, brush, XLocation, ref summaryPagePoint);
            summaryPagePoint += cellPadding;
            SetTextLineAndMoveByXLocation(graphics, ManagedLocale.Locale.LoadString("3160", "Site"), pdfFontGridHeaderBoldFont, brush, YLocation, ref summaryPagePoint);
            summaryPagePoint += 5;
            // The parent session is cast to BelroVel.MgSession to reach its name and coordinates;
            // a session of any other type makes this cast throw.
            SetTextLineAndMoveByXLocation(graphics, ManagedLocale.Locale.LoadString("839", "471") + ": " + ((BelroVel.MgSession)ScenarioManager.ParentSession).Name, pdPdfFontGridRegularFont, brush, cellPadding, ref summaryPagePoint);
            
            SetTextLineAndMoveByXLocation(graphics, ManagedLocale.Locale.LoadString("1427", "Latitude") + " " + ManagedCore.Utility.ConvertLatitudeDirection(((BelroVel.MgSession)ScenarioManager.ParentSession).Latitude) + " " +
                ManagedCore.Utility.ConvertLongitudeDirection(((BelroVel.MgSession)ScenarioManager.ParentSession).Longitude), pdPdfFontGridRegularFont, brush, cellPadding, ref summaryPagePoint);
            
            // Stored temperatures are converted from system units to the user's unit and rounded
            // to whole numbers by N0.
            SetTextLineAndMoveByXLocation(graphics, ManagedLocale.Locale.LoadString("2944") + ": " + 
                ManagedCore.Units.Instance.ConvertFromSystem(UnitType.Temperature, ScenarioManager.ParentSession.MinTemperature).ToString("N0") + " " + ManagedCore.Units.Instance.TemperatureUserUnit.Abbreviation, pdPdfFontGridRegularFont, brush, cellPadding, ref summaryPagePoint);
            SetTextLineAndMoveByXLocation(graphics, ManagedLocale.Locale.LoadString("2943") + ": " +
                ManagedCore.Units.Instance.ConvertFromSystem(UnitType.Temperature, ScenarioManager.ParentSession.MaxTemperature).ToString("N0") + " " + ManagedCore.Units.Instance.TemperatureUserUnit.Abbreviation, pdPdfFontGridRegularFont, brush, cellPadding, ref summaryPagePoint);

            summaryPagePoint += cellPadding * 2;
            SetTextLineAndMoveByXLocation(graphics, ManagedLocale.Locale.LoadString("2866", "Weather"), pdfFontGridHeaderBoldFont, brush, YLocation, ref summaryPagePoint);
            summaryPagePoint += 5;

            string weatherStationLine;
            // Prefers the station selected in the session properties view model; any exception on
            // that path, such as a null along the chain, falls back to the name in the session's
            // weather data.
            try
            {
                weatherStationLine = ManagedLocale.Locale.LoadString("2868") + ": " + ManagedGuiRoot.Instance.mSessionProperties.WeatherSummaryViewModel.ActiveStation.Name;
            }
            catch
            {
                weatherStationLine = ManagedLocale.Locale.LoadString("2868") + ": " + ScenarioManager.ParentSession.WeatherDataOrDefault.Name;
            }
            SetTextLineAndMoveByXLocation(graphics, weatherStationLine, pdPdfFontGridRegularFont, brush, cellPadding, ref summaryPagePoint);
            SetTextLineAndMoveByXLocation(graphics, ManagedLocale.Locale.LoadString("2947") + ": " + ScenarioManager.ParentSession.WeatherDataOrDefault.Source, pdPdfFontGridRegularFont, brush, cellPadding, ref summaryPagePoint);
            SetTextLineAndMoveByXLocation(graphics, ManagedLocale.Locale.LoadString("1067", "Latitude") + " " + ManagedCore.Utility.ConvertLatitudeDirection(ScenarioManager.ParentSession.WeatherDataOrDefault.Latitude) + " " +
                ManagedCore.Utility.ConvertLongitudeDirection(ScenarioManager.ParentSession.WeatherDataOrDefault.Longitude), pdPdfFontGridRegularFont,
                brush, cellPadding, ref summaryPagePoint);

            // The distance line is added only when the weather data name differs from localized
            // string 1790.
            if (!string.Equals(ScenarioManager.ParentSession.WeatherDataOrDefault.Name, ManagedLocale.Locale.LoadString("1790")))
            {
                // Distance between the site and station coordinates; it is then converted to the
                // metric or imperial unit picked for DistanceKilometers and rounded to a whole
                // number.
                double distance = ManagedCore.Weather.WeatherDataModels.WeatherManager.CalculateDistance(((BelroVel.MgSession)ScenarioManager.ParentSession).Latitude, ((BelroVel.MgSession)ScenarioManager.ParentSession).Longitude,
                    ScenarioManager.ParentSession.WeatherDataOrDefault.Latitude, ScenarioManager.ParentSession.WeatherDataOrDefault.Longitude);
                SetTextLineAndMoveByXLocation(graphics, ManagedLocale.Locale.LoadString("2946") + ": " +
                    ManagedCore.Units.Instance.ConvertFromSystem(UnitType.Distance, ManagedCore.Units.Instance.MetricOrImperialConverter(ManagedCore.Units.DistanceKilometers), distance).ToString("N0") + " " + ManagedCore.Units.Instance.MetricOrImperialConverter(ManagedCore.Units.DistanceKilometers).Abbreviation,
                    pdPdfFontGridRegularFont, brush, cellPadding, ref summaryPagePoint);
            }

            summaryPagePoint += cellPadding * 2;
            SetTextLineAndMoveByXLocation(graphics, ManagedLocale.Locale.LoadString("20", "Results"), pdfFontGridHeaderBoldFont, brush, YLocation, ref summaryPagePoint);

            // Start graphics
            summaryPagePoint += 5;
            // ResultCharts[0] holds the combined chart; the per-design charts start at index 1, so
            // design i uses slot i + 1.
            var resultGraphImage = new PdfBitmap(ScreenShotManager.ToStream(ssm.ResultCharts[0]));
            // Drawn across the full client width at the standard chart height, after which y moves
            // past it plus 5 points.
            graphics.DrawImage(resultGraphImage, new PointF(0, summaryPagePoint), new SizeF(graphics.ClientSize.Width, ResultsArea.RESULT_GRAPH_HEIGHT));
            summaryPagePoint += ResultsArea.RESULT_GRAPH_HEIGHT + 5;
            SetTextLineAndMoveByXLocation(graphics, ManagedLocale.Locale.LoadString("40", "Results Details"), pdfFontGridHeaderBoldFont, brush, YLocation, ref summaryPagePoint);
            // Page result details
            summaryPagePoint += 5;
            // Results: PdfLightTable Grid Report create
            PdfLightTable summaryGrid = new PdfLightTable
            {
                Style =
                {
                    HeaderStyle = headerStyle,
                    ShowHeader = true,
                    CellPadding = 3,
                    BorderPen = pen,
                    DefaultStyle = { Font = pdPdfFontGridRegularFont }
                }
            };

            // Table layout: each row is a month, and there is one value column for each selected
            // design after the label column.
            DataTable table = new DataTable();
            table.Columns.Add(ManagedLocale.Locale.LoadString("1179"));

            // if more than one design is selected, they share the maximum and minimum value to calculate the difference
            int selectedDesignCount = 0;
            // Adds one column per selected design and counts them; the count decides whether the
            // difference and sum columns exist.
            for (int i = 0; i < ScenarioControllers.Count; i++)
            {
                if (vm.DesignSummaries[i].IsSelected)
                {
                    var scenarioController = ScenarioControllers[i];
                    table.Columns.Add(scenarioController.Scenario.Name + @" " + ManagedLocale.Locale.LoadString("1226"));
                    selectedDesignCount++;
                }
            }

            // With more than one design, two more columns hold the max minus min difference and
            // the sum across designs.
            if (selectedDesignCount > 1)
            {
                table.Columns.Add(ManagedLocale.Locale.LoadString("40:Results Details"));
                table.Columns.Add(ManagedLocale.Locale.LoadString("3164"));
            }

            // monthsData[m] holds the strings for month m in column order: one per selected
            // design, then difference and sum when more than one design is selected.
            var monthsData = new Collection<Collection<string>>();
            for (int rowIdx = 0; rowIdx < 12; rowIdx++)
            {
                var valuesInAY = new Collection<string>();
                var monthsListData = new Collection<double>();
                double annualMonthlyPowerSum = 0;
                // These starting values make the first complete design become both the maximum and
                // the minimum.
                double maxPower = double.MinValue;
                double minPower = double.MaxValue;
                for (int i = 0; i < ScenarioControllers.Count; i++)
                {
                    if (vm.DesignSummaries[i].IsSelected)
                    {
                        var scenarioController = ScenarioControllers[i];
                        // A design whose AC simulation is not complete, or whose system is marked
                        // incomplete, gets a placeholder string and stays out of the max, the min
                        // and the sum.
                        if (scenarioController.ScenarioResults.ResultsStateChangeEventArgs.AcStatus != ScenarioSimulator.Status.Complete || scenarioController.ScenarioResults.ResultsStateChangeEventArgs.SystemStatus == ScenarioSimulator.SystemStatuses.PvSystemIncomplete)
                        {
                            valuesInAY.Add(ManagedLocale.Locale.LoadString("2947"));
                            continue;
                        }
                        // MonthlyTotalPower is read at indexes 0 to 11, so each complete design
                        // needs twelve monthly entries.
                        double totalPower = scenarioController.ScenarioResults.MonthlyTotalPower[rowIdx].Power;
                        if (minPower > totalPower)
                        {
                            minPower = totalPower;
                        }
                        if (maxPower < totalPower)
                        {
                            maxPower = totalPower;
                        }
                        string totalPowerRes = totalPower.ToString("N0");
                        annualMonthlyPowerSum += totalPower;
                        valuesInAY.Add(totalPowerRes);

                        monthsListData.Add(scenarioController.ScenarioResults.MonthlyTotalPower[rowIdx].Power);
                    }
                }

                // Example with two complete designs at 1200 and 900 for a month: the row shows
                // 1,200, 900, 300 and 2100, with the sum formatted F0 and so without group
                // separators.
                if (selectedDesignCount > 1)
                {
                    double maxMinDifference = maxPower - minPower;
                    valuesInAY.Add(maxMinDifference.ToString("N0"));
                    valuesInAY.Add(annualMonthlyPowerSum.ToString("F0"));
                }

                monthsData.Add(valuesInAY);
            }
            // Month labels come from the first controller's results even when that design is not
            // selected; each month's list then becomes one table row led by the month name.
            for (int i = 0; i < 12; ++i)
            {
                string month = scenarioControllers[0].ScenarioResults.Months[i];
                AddDataColumn(month, monthsData[i], table);
            }
            // Annual volume 
            var annualValues = new Collection<string>();
            // The annual row uses the same max, min and sum approach as the month rows, but reads
            // the annual AC output.
            double annualEnergySum = 0, maxEnergy = double.MinValue, minEnergy = double.MaxValue;
            int goodResultCount = 0;
            for (int i = 0; i < ScenarioControllers.Count; i++)
            {
                if (vm.DesignSummaries[i].IsSelected)
                {
                    var scenarioController = ScenarioControllers[i];
                    if (scenarioController.ScenarioResults.ResultsStateChangeEventArgs.AcStatus != ScenarioSimulator.Status.Complete
                            ||  scenarioController.ScenarioResults.ResultsStateChangeEventArgs.SystemStatus == ScenarioSimulator.SystemStatuses.PvSystemIncomplete)
                    {
                        annualValues.Add(ManagedLocale.Locale.LoadString("2947"));
                        continue;
                    }
                    double annualEnergy = scenarioController.ScenarioResults.AnnualAcOutput;
                    // Counts only complete designs, so the difference can depend on how many
                    // designs actually produced results.
                    ++goodResultCount;
                    // Get maximum and minimum
                    if (maxEnergy < annualEnergy)
                    {
                        maxEnergy = annualEnergy;
                    }
                    if (minEnergy > annualEnergy)
                    {
                        minEnergy = annualEnergy;
                    }
                    annualEnergySum += annualEnergy;
                    annualValues.Add(annualEnergy.ToString("F0"));
                }
            }

            if (selectedDesignCount > 1)
            {
                // The annual difference needs at least two complete designs; with fewer, a
                // placeholder string takes that column, and the sum covers only the complete
                // designs.
                if (goodResultCount >= 2)
                {
                    // Difference = max - min
                    double difference = maxEnergy - minEnergy;
                    annualValues.Add(difference.ToString("N0"));
                }
                else
                {
                    annualValues.Add(ManagedLocale.Locale.LoadString("2950"));
                }

                // Summary
                annualValues.Add(annualEnergySum.ToString("F0"));
            }
            // The annual row is appended after the twelve month rows, so it is the last row of the
            // table.
            AddDataColumn(ManagedLocale.Locale.LoadString("289"), annualValues, table);

            summaryGrid.DataSource = table;
            // The label column is centred and every value column is right-aligned;
            // monthsData[0].Count is the number of value columns, so two designs give 4 and
            // columns 1 to 4 are formatted.
            summaryGrid.Columns[0].StringFormat = firstCellStringFormat;
            for (int i = 1; i < monthsData[0].Count + 1; i++)
            {
                summaryGrid.Columns[i].StringFormat = summaryGridContentStringFormat;
            }
            // Draw summaryGrid
            summaryGrid.Draw(page, gridRightPadding, summaryPagePoint, graphics.ClientSize.Width - gridRightPadding);

            // Start layout Views of the page
            for (int i = 0; i < ScenarioControllers.Count; i++)
            {
                // One page per selected design, using controller index i for the chart slot, the
                // layout image and the legend.
                if (vm.DesignSummaries[i].IsSelected)
                {
                    page = document.Pages.Add();
                    graphics = page.Graphics;

                    // Start page 
                    summaryPagePoint = 0;
                    var currentScenario = scenarioControllers[i].Scenario;
                    string designTitle = currentScenario.Name + ManagedLocale.Locale.LoadString("1226");
                    SetTextLineAndMoveByXLocation(graphics, designTitle, pdfFontHeaderBoldFont, brush, XLocation, ref summaryPagePoint);

                    summaryPagePoint += cellPadding;
                    // Remembers the y just under the title; the design table is later drawn at
                    // this height in the right-hand column while the left column keeps growing.
                    float tableHeightPoint = summaryPagePoint;

                    SetTextLineAndMoveByXLocation(graphics, ManagedLocale.Locale.LoadString("3166", "Modules"), pdfFontGridHeaderBoldFont, brush, YLocation, ref summaryPagePoint);

                    summaryPagePoint += 5;
                    string moduleManufacture = ((ManagedCore.Equipment)scenarioControllers[i].Module).Manufacturer;
                    // A module from one particular manufacturer, matched without regard to case,
                    // is shown under localized string 1227 instead of its stored name.
                    if (string.Compare(moduleManufacture, @"TortaRex", StringComparison.InvariantCultureIgnoreCase) == 0)
                    {
                        moduleManufacture = ManagedLocale.Locale.LoadString("1227");
                    }
                    string lineContent = ManagedLocale.Locale.LoadString("1225") + @": " + moduleManufacture;
                    SetTextLineAndMoveByXLocation(graphics, lineContent, pdPdfFontGridRegularFont, brush, cellPadding, ref summaryPagePoint);

                    lineContent = ManagedLocale.Locale.LoadString("3113") + @": " + ((ManagedCore.Equipment)scenarioControllers[i].Module).Model;
                    SetTextLineAndMoveByXLocation(graphics, lineContent, pdPdfFontGridRegularFont, brush, cellPadding, ref summaryPagePoint);

                    // Only the first inverter's manufacturer and model are printed; with two or
                    // more inverters, one extra line from a localized string follows them.
                    var inverterCount = scenarioControllers[i].PvInverterViewModels.Count;
                    if (inverterCount > 0)
                    {
                        string inverterManufacture = ((ManagedCore.Equipment)scenarioControllers[i].PvInverterViewModels[0].PvInverter.Definition).Manufacturer;
                        if (string.Compare(inverterManufacture, @"TortaRex", StringComparison.InvariantCultureIgnoreCase) == 0)
                        {
                            inverterManufacture = ManagedLocale.Locale.LoadString("1227");
                        }
                        lineContent = ManagedLocale.Locale.LoadString("1396") + @": " + inverterManufacture;
                        SetTextLineAndMoveByXLocation(graphics, lineContent, pdPdfFontGridRegularFont, brush, cellPadding, ref summaryPagePoint);
                        lineContent = ManagedLocale.Locale.LoadString("934", "Model") + @": " + ((ManagedCore.Equipment)scenarioControllers[i].PvInverterViewModels[0].PvInverter.Definition).Model;
                        SetTextLineAndMoveByXLocation(graphics, lineContent, pdPdfFontGridRegularFont, brush, cellPadding, ref summaryPagePoint);
                        if (inverterCount > 1)
                        {
                            lineContent = ManagedLocale.Locale.LoadString("3053:Multiple");
                            SetTextLineAndMoveByXLocation(graphics, lineContent, pdPdfFontGridRegularFont, brush, cellPadding, ref summaryPagePoint);
                        }
                    }

                    // Overall AC-to-DC derate factor from the scenario, shown with two decimals.
                    lineContent = ManagedLocale.Locale.LoadString("2933") + @": " +
                        scenarioControllers[i].Scenario.DeratingFactor.ComputeOverallDisplayedAcToDcDerateFactor().ToString("F2");
                    SetTextLineAndMoveByXLocation(graphics, lineContent, pdPdfFontGridRegularFont, brush, cellPadding, ref summaryPagePoint);

                    summaryPagePoint += 5;

                    // Graph results
                    float rightTableEdge = (graphics.ClientSize.Width - (ResultsArea.RESULT_GRAPH_WIDTH * 0.75f + 10)) / 2f;
                    // Despite the name, this is the height of the design title wrapped to
                    // rightTableEdge, added as vertical space before the chart heading.
                    float titleWidth = pdfFontBoldFont.MeasureString(currentScenario.Name + @" " + ManagedLocale.Locale.LoadString("1226"), rightTableEdge).Height;
                    summaryPagePoint += titleWidth;
                    SetTextLineAndMoveByXLocation(graphics, ManagedLocale.Locale.LoadString("3169"), pdfFontGridHeaderBoldFont, brush, YLocation, ref summaryPagePoint);
                    summaryPagePoint += 5;
                    // Start graphics
                    graphics.DrawImage(
                        new PdfBitmap(ScreenShotManager.ToStream(ssm.ResultCharts[i + 1])),
                        new PointF(0, summaryPagePoint),
                        new SizeF(ResultsArea.RESULT_GRAPH_WIDTH * 0.75f, ResultsArea.RESULT_GRAPH_HEIGHT * 0.75f));

                    // The chart is drawn at 75 percent of its standard size at the left edge, and
                    // y moves down by the scaled height.
                    summaryPagePoint += ResultsArea.RESULT_GRAPH_HEIGHT * 0.75f;

                    summaryPagePoint += 5;

                    PdfLightTable designSummaryGrid = new PdfLightTable
                    {
                        Style =
                        {
                            HeaderStyle = headerStyle,
                            ShowHeader = true,
                            CellPadding = 3,
                            BorderPen = pen,
                            DefaultStyle = { Font = pdPdfFontGridRegularFont }
                        }
                    };

                    // Per-design table with a label column and one value column; its rows are the
                    // twelve months followed by the annual total.
                    DataTable designSummaryTable = new DataTable();
                    designSummaryTable.Columns.Add(ManagedLocale.Locale.LoadString("1179"));
                    designSummaryTable.Columns.Add(currentScenario.Name + @" " + ManagedLocale.Locale.LoadString("1226"));

                    var designMonthsData = new Collection<Collection<string>>();

                    for (int rowIdx = 0; rowIdx < 12; rowIdx++)
                    {
                        var designValuesInAY = new Collection<string>();
                        var designMonthsListData = new Collection<double>();
                        // Each month gets the F2 value, or the placeholder string when the AC run
                        // is not complete or the system is incomplete.
                        if (scenarioControllers[i].ScenarioResults.ResultsStateChangeEventArgs.AcStatus != ScenarioSimulator.Status.Complete
                                || scenarioControllers[i].ScenarioResults.ResultsStateChangeEventArgs.SystemStatus == ScenarioSimulator.SystemStatuses.PvSystemIncomplete)
                        {
                            designValuesInAY.Add(ManagedLocale.Locale.LoadString("2947"));
                        }
                        else
                        {
                            string totalPowerRes = scenarioControllers[i].ScenarioResults.MonthlyTotalPower[rowIdx].Power.ToString("F2");
                            designValuesInAY.Add(totalPowerRes);
                            designMonthsListData.Add(scenarioControllers[i].ScenarioResults.MonthlyTotalPower[rowIdx].Power);
                        }
                        designMonthsData.Add(designValuesInAY);
                    }

                    for (int rowIdx = 0; rowIdx < 12; rowIdx++)
                    {
                        string month = scenarioControllers[0].ScenarioResults.Months[rowIdx];
                        AddDataColumn(month, designMonthsData[rowIdx], designSummaryTable);
                    }

                    var designAnnualValues = new Collection<string>();
                    // Only AcStatus decides the annual cell; the system status is not consulted
                    // for this row.
                    if (scenarioControllers[i].ScenarioResults.ResultsStateChangeEventArgs.AcStatus != ScenarioSimulator.Status.Complete)
                    {
                        designAnnualValues.Add(ManagedLocale.Locale.LoadString("2950"));
                    }
                    else
                    {
                        double designAnnualEnergy = scenarioControllers[i].ScenarioResults.AnnualAcOutput;
                        designAnnualValues.Add(designAnnualEnergy.ToString("N0"));
                    }

                    AddDataColumn(ManagedLocale.Locale.LoadString("289"), designAnnualValues, designSummaryTable);

                    designSummaryGrid.DataSource = designSummaryTable;
                    designSummaryGrid.Columns[0].StringFormat = firstCellStringFormat;
                    // The table has one value column, so designMonthsData[0].Count is 1 and only
                    // column 1 is right-aligned; the grid is then drawn to the right of the scaled
                    // chart, starting at tableHeightPoint.
                    for (int j = 1; j < designMonthsData[0].Count + 1; j++)
                    {
                        designSummaryGrid.Columns[j].StringFormat = summaryGridContentStringFormat;
                    }
                    // Draw summary
                    designSummaryGrid.Draw(graphics, ResultsArea.RESULT_GRAPH_WIDTH * 0.75f + 10, tableHeightPoint, graphics.ClientSize.Width - (ResultsArea.RESULT_GRAPH_WIDTH * 0.75f + 10));
                    // Start layout image 
                    float xLocation = 100;

                    // The layout image covers x = 105 to the right edge and the current y to the
                    // page bottom; the 100-point strip on the left takes the dimension lines and
                    // the legend.
                    SetTextLineAndMoveByXLocation(graphics, ManagedLocale.Locale.LoadString("2993", "Array Layout"), pdfFontGridHeaderBoldFont, brush, YLocation, ref summaryPagePoint);
                    graphics.DrawImage(
                        new PdfBitmap(ScreenShotManager.ToStream(ssm.LayoutViews[i])),
                        new PointF(xLocation + 5, summaryPagePoint),
                        new SizeF(graphics.ClientSize.Width - xLocation - 5, graphics.ClientSize.Height - summaryPagePoint));

                    summaryPagePoint += 5;
                    // Plane extent along X, converted from system units to the metric or imperial
                    // unit picked for DistanceMeters and shown with two decimals.
                    lineContent = ManagedLocale.Locale.LoadString("2988", "Array Width, West to East") + @": " +
                        ManagedCore.Units.Instance.ConvertFromSystem(UnitType.Distance, ManagedCore.Units.Instance.MetricOrImperialConverter(ManagedCore.Units.DistanceMeters), scenarioControllers[i].MountingModelController.LayoutPlaneWidth.X).ToString("F2")
                        + @" " + ManagedCore.Units.Instance.MetricOrImperialConverter(ManagedCore.Units.DistanceMeters).Abbreviation;
                    SetTextLineAndMoveByXLocation(graphics, lineContent, pdPdfFontGridRegularFont, brush, cellPadding, ref summaryPagePoint);
                    
                    // Extent along Z, converted in the same way; both lines load string 2988 and
                    // differ only in their fallback text.
                    lineContent = ManagedLocale.Locale.LoadString("2988", "Array Width, South to North") + @": " +
                        ManagedCore.Units.Instance.ConvertFromSystem(UnitType.Distance, ManagedCore.Units.Instance.MetricOrImperialConverter(ManagedCore.Units.DistanceMeters), scenarioControllers[i].MountingModelController.LayoutPlaneWidth.Z).ToString("F2")
                        + @" " + ManagedCore.Units.Instance.MetricOrImperialConverter(ManagedCore.Units.DistanceMeters).Abbreviation;
                    SetTextLineAndMoveByXLocation(graphics, lineContent, pdPdfFontGridRegularFont, brush, cellPadding, ref summaryPagePoint);
                    
                    // Azimuth is shown with two decimals and slope with none, each followed by a
                    // degree sign.
                    lineContent = ManagedLocale.Locale.LoadString("1900", "Azimuth") + @": " + scenarioControllers[i].MountingModelController.ModelAzimuth.ToString(@"F2") + @"°";
                    SetTextLineAndMoveByXLocation(graphics, lineContent, pdPdfFontGridRegularFont, brush, cellPadding, ref summaryPagePoint);
                    
                    lineContent = ManagedLocale.Locale.LoadString("19", "Slope") + @": " + scenarioControllers[i].MountingModelController.SelectedLayoutPlaneSlope.ToString(@"F0") + @"°";
                    SetTextLineAndMoveByXLocation(graphics, lineContent, pdPdfFontGridRegularFont, brush, cellPadding, ref summaryPagePoint);

                    var numModules = scenarioControllers[i].MountingModelController.SelectedPvLayoutPlaneController.TotalNumModules;
                    lineContent = ManagedLocale.Locale.LoadString("2125", "Modules") + ": " + numModules;
                    SetTextLineAndMoveByXLocation(graphics, lineContent, pdPdfFontGridRegularFont, brush, cellPadding, ref summaryPagePoint);

                    // The legend is drawn only when the plane shows an insolation map, the same
                    // case in which ExportLayoutViewsAsImage captured one; it is placed 100 wide
                    // and 390 tall below the text lines.
                    if (scenarioControllers[i].MountingModelController.SelectedPvLayoutPlaneController.ProcessInsolMap)
                    {
                        graphics.DrawImage(
                            new PdfBitmap(ScreenShotManager.ToStream(ssm.LayoutViewLegends[i])),
                            new PointF(0, summaryPagePoint),
                            new SizeF(xLocation, 390));
                    }
                }
            }

            // Writes the file first, then closes the document with true, which releases its
            // resources, and finally marks progress complete.
            document.Save(filename);
            document.Close(true);
            vm.Progress = 100;
        }

        //
        //Add customize data in grid
        //

        void AddDataColumn(string column, Collection<string> designMonthsData, DataTable table)
        {
            // Builds one table row with the label in the first cell and the values after it.
            // Example: label Jan with values 10 and 20 gives Jan, 10, 20; more values than the
            // remaining columns makes Rows.Add throw.
            object[] row = new object[designMonthsData.Count + 1];
            row[0] = column;
            for (int i = 0; i < designMonthsData.Count; ++i)
            {
                row[i + 1] = designMonthsData[i];
            }
            table.Rows.Add(row);
        }

        void AddDataRow(Collection<string> jCollection, DataTable table)
        {
            // Copies the strings into a row as they are, with no label cell in front.
            object[] row = new object[jCollection.Count];
            for (int i = 0; i < jCollection.Count; ++i)
            {
                row[i] = jCollection[i];
            }
            table.Rows.Add(row);
        }

        //
        // Page title style
        //
        void InternalHeader(PdfDocument document, string completeTitle, string trailor)
        {
            // Builds a 50-point band across the top, sized from the first page, with the title
            // centred in the middle and the trailing text centred 4 points above its bottom edge,
            // then installs it as the top template.
            var shapeRect = new RectangleF(0.0f, 0.0f, document.Pages[0].GetClientSize().Width, 50);
            var pageTemplateElement = new PdfPageTemplateElement(shapeRect);

            // Font details
            PdfSolidBrush brush = new PdfSolidBrush(Color.Black);
            var fontHeaderBold = new Font("Verdana", 12, FontStyle.Bold);
            
            PdfFont boldFont = new PdfTrueTypeFont(fontHeaderBold);

            PdfStringFormat format = new PdfStringFormat();
            format.Alignment = PdfTextAlignment.Center;
            format.LineAlignment = PdfVerticalAlignment.Middle;

            pageTemplateElement.Graphics.DrawString(completeTitle, boldFont, brush, new RectangleF(0, 0, pageTemplateElement.Width, pageTemplateElement.Height), format);
            fontHeaderBold = new Font("fontFamily", 10, FontStyle.Bold);

            var trailorFont = new PdfTrueTypeFont(fontHeaderBold);

            format = new PdfStringFormat();
            format.Alignment = PdfTextAlignment.Center;
            format.LineAlignment = PdfVerticalAlignment.Bottom;

            pageTemplateElement.Graphics.DrawString(trailor, trailorFont, brush, new RectangleF(0, 0, pageTemplateElement.Width, pageTemplateElement.Height - 4), format);
            document.Template.Top = pageTemplateElement;
        }
        //
        // Page footer with the logo
        // 
        void PageFooter(PdfDocument document)
        {
            // A 33-point band at the bottom of the client area, sized from the first page, with an
            // embedded resource image of this assembly drawn at 96 by 33 at its left end.
            var bounds = new RectangleF(0.0f, document.Pages[0].GetClientSize().Height - 33, document.Pages[0].GetClientSize().Width, 33);
            
            var pageFooterTemplate = new PdfPageTemplateElement(bounds);
            pageFooterTemplate.Graphics.DrawImage(new PdfBitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(@"ManagedGui.GuiResources.PoweredByCallera.jpg")), new PointF(0, 0), new SizeF(96, 33));
            document.Template.Bottom = pageFooterTemplate;
        }

        public string GetNextAutoScenarioName()
        {
            // Collects existing names, then tries the localized base name followed by 1, 2, 3 and
            // so on until one is unused; with base 1 and base 3 taken, the result is base 2.
            // Matching is exact and case-sensitive.
            int nextIndex = scenarioManager.Scenarios.Count;
            
            var scenarioNameList = new List<string>();
            for (int i = 0; i < nextIndex; i++)
                scenarioNameList.Add(scenarioManager.Scenarios[i].Name);
            int j = 1;
            string baseName = ManagedLocale.Locale.LoadString("1276");
            string newName; 
            do
            {
                newName = baseName + @" " + j++;
            } while (scenarioNameList.Contains(newName));
			return newName;
        }

        ICommand deleteScenarioCommand = null;
        ICommand newScenarioCommand;
        public ICommand DeleteScenarioCommand
        {
            // Created on first access and reused after that, so every binding gets the same
            // command instance.
            get { return deleteScenarioCommand ?? (deleteScenarioCommand = new RelayCommand<ScenarioController>(DeleteScenarioCommandChanging)); }
        }
        public ICommand NewScenarioCommand
        {
            get { return newScenarioCommand ?? (newScenarioCommand = new RelayCommand<ScenarioController>(NewScenarioCommandChanging)); }
        }
        void DeleteScenarioCommandChanging(ScenarioController scenarioController)
        {
            // Deletion runs as a command object through DoCommand.Invoke instead of calling
            // UnregisterScenario directly.
            DoCommand.Invoke(new DeleteScenarioDoCommand(this, scenarioController));
        }
        void NewScenarioCommandChanging(ScenarioController scenarioController)
        {
            // Unlike the delete command, the new-scenario command gets only the controller
            // argument, not this manager controller.
            DoCommand.Invoke(new NewScenarioDoCommand(scenarioController));
        }

        public ScenarioController GetScenarioControllerByName(string name)
        {
            // Compares ScenarioName with ordinal string equality and returns the first match, or
            // null when no controller has that name.
            foreach (var sc in scenarioControllers)
            {
                if (sc.ScenarioName == name)
                {
                    return sc;
                }
            }
            return null;
        }
    }
}
