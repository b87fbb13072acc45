/*
 * Exports the current grouped rebars to a spreadsheet built from a template workbook, then stamps
 * each rebar in the Tekla model with that export's name. Execute runs the steps in order: it
 * checks that ViewTools.qcRebars has items, makes the output folder, prepares the file name, and
 * writes the spreadsheet through ExportExcel. Only when the export succeeds does it stamp the
 * rebars and show a confirmation. The export reads ViewTools.qcRebarsGroup, while validation and
 * stamping read ViewTools.qcRebars. All steps share TeklaTools.NameFile, ViewTools.path and
 * ViewTools.user as static state.
 */
using QCLibraryTekla;
using System;
using System.IO;
using System.Linq;
using OfficeOpenXml;
using Tekla.Structures.Model;
using System.Windows.Controls;
using System.Windows;

namespace QC_Management_SendProduction
{
    class SendProduction
    {
        public string NameFile { get; set; }

        
        /// <summary>
        /// Any failed step ends the run. Validation and a missing template each show their own
        /// warning, but a missing worksheet ends the run with no message.
        /// </summary>
        public static void Execute()
        {
            if (!ValidateRebars())
            {
                return;
            }
            if (!System.IO.File.Exists(ViewTools.path))
            {
                // Directory.CreateDirectory does nothing if the folder already exists, so earlier
                // exports in ViewTools.path stay in place.
                System.IO.Directory.CreateDirectory(ViewTools.path);
            }

            // This runs before the export because the spreadsheet paths and the later QC_PUBLISH
            // stamp both read TeklaTools.NameFile.
            TeklaTools.ReturnNameFile();


            if (!ExportExcel())
            {
                return;
            }
            // This runs only after the spreadsheet was saved, so bars are stamped with the same
            // NameFile used for it.
            ChangeParemeterPublishCode();
            MessageView confirmation = new MessageView("Confirmation message", "The requested form has been sent to production.");
            confirmation.ShowDialog();

        }
        public static bool ExportExcel()
        {



            string documentRoute = @"C:\Program Files\Example Engineering\QC_Tekla_Pluggins\QCReinforcement\Resources\QC_Planilla.xlsx";
            string drivePath = $@"{ViewTools.path}\{TeklaTools.NameFile}.xlsx";

            if (!File.Exists(documentRoute))
            {
                MessageView message = new MessageView("Warning message", "No existe el archivo excel de plantilla QC_Planilla");
                message.ShowDialog();
                return false;
            }

            FileInfo documentFileInfo = new FileInfo(documentRoute);
            FileInfo newFileInfo = new FileInfo(drivePath);
            //Empieza a escribir en la fila 4
            int count = 4;

            // Opening the package with both FileInfos loads the template's contents, and Save then
            // writes to the new file rather than to the template.
            using (ExcelPackage excelPackage = new ExcelPackage(newFileInfo, documentFileInfo))
            {

                var workbook = excelPackage.Workbook;

                ExcelWorksheet worksheet = workbook.Worksheets["QC-Planilla"];
                // If the template has no sheet named "QC-Planilla", the method returns false
                // without saving, and Execute neither stamps the bars nor reports success.
                if (worksheet == null)
                {
                    return false;
                }
                // Añadir la hora de generación
                worksheet.Cells[1, 28].Value = DateTime.Now.ToString();
                //Añadir Usuario que genera el reporte
                worksheet.Cells[1, 6].Value = ViewTools.user;

                foreach (QCRebar qcRebar in ViewTools.qcRebarsGroup)
                {
                    // Row numbers count from 1 at sheet row 4: the first rebar gets 4 - 3 = 1 and
                    // the second gets 2. The number is written only when Ubication is non-empty,
                    // so a row without a location keeps its other values but has no number.
                    if (!string.IsNullOrEmpty(qcRebar.Ubication))
                        worksheet.Cells[count, 1].Value = count - 3;
                    if (!string.IsNullOrEmpty(qcRebar.Ubication))
                        worksheet.Cells[count, 2].Value = qcRebar.Ubication;
                    if (!string.IsNullOrEmpty(qcRebar.Level))
                        worksheet.Cells[count, 3].Value = qcRebar.Level;
                    if (!string.IsNullOrEmpty(qcRebar.Aplication))
                        worksheet.Cells[count, 4].Value = qcRebar.Aplication;
                    if (!string.IsNullOrEmpty(qcRebar.Type))
                        worksheet.Cells[count, 5].Value = qcRebar.Type;

                    // Number_Element and the values in columns 23 to 27 are always written. The
                    // text fields instead leave their cell untouched when empty.
                    worksheet.Cells[count, 6].Value = qcRebar.Number_Element;
                    if (!string.IsNullOrEmpty(qcRebar.Code))
                        worksheet.Cells[count, 7].Value = qcRebar.Code;
                    if (!string.IsNullOrEmpty(qcRebar.Shape))
                        worksheet.Cells[count, 8].Value = qcRebar.Shape;
                    if (!string.IsNullOrEmpty(qcRebar.QCDimRE))
                        worksheet.Cells[count, 9].Value = Convert.ToDouble(qcRebar.QCDimRE);
                    if (!string.IsNullOrEmpty(qcRebar.QCDimRD))
                        worksheet.Cells[count, 10].Value = Convert.ToDouble(qcRebar.QCDimRD);
                    if (!string.IsNullOrEmpty(qcRebar.QCDimA))
                        worksheet.Cells[count, 11].Value = Convert.ToDouble(qcRebar.QCDimA);
                    if (!string.IsNullOrEmpty(qcRebar.QCDimB))
                        worksheet.Cells[count, 12].Value = Convert.ToDouble(qcRebar.QCDimB);
                    if (!string.IsNullOrEmpty(qcRebar.QCDimC))
                        worksheet.Cells[count, 13].Value = Convert.ToDouble(qcRebar.QCDimC);
                    if (!string.IsNullOrEmpty(qcRebar.QCDimD))
                        worksheet.Cells[count, 14].Value = Convert.ToDouble(qcRebar.QCDimD);
                    if (!string.IsNullOrEmpty(qcRebar.QCDimE))
                        worksheet.Cells[count, 15].Value = Convert.ToDouble(qcRebar.QCDimE);
                    if (!string.IsNullOrEmpty(qcRebar.QCDimF))
                        worksheet.Cells[count, 16].Value = Convert.ToDouble(qcRebar.QCDimF);
                    if (!string.IsNullOrEmpty(qcRebar.QCDimG))
                        worksheet.Cells[count, 17].Value = Convert.ToDouble(qcRebar.QCDimG);
                    if (!string.IsNullOrEmpty(qcRebar.QCDimH))
                        worksheet.Cells[count, 18].Value = Convert.ToDouble(qcRebar.QCDimH);
                    if (!string.IsNullOrEmpty(qcRebar.QCDimI))
                        worksheet.Cells[count, 19].Value = Convert.ToDouble(qcRebar.QCDimI);
                    if (!string.IsNullOrEmpty(qcRebar.QCDimAlfa))
                        worksheet.Cells[count, 20].Value = Convert.ToDouble(qcRebar.QCDimAlfa);
                    if (!string.IsNullOrEmpty(qcRebar.QCDimBeta))
                        worksheet.Cells[count, 21].Value = Convert.ToDouble(qcRebar.QCDimBeta);
                    if (!string.IsNullOrEmpty(qcRebar.QCDimGamma))
                        worksheet.Cells[count, 22].Value = Convert.ToDouble(qcRebar.QCDimGamma);

                    worksheet.Cells[count, 23].Value = qcRebar.Count;
                    worksheet.Cells[count, 24].Value = qcRebar.Total;
                    worksheet.Cells[count, 25].Value = qcRebar.Diameter;
                    worksheet.Cells[count, 26].Value = qcRebar.LengthFh;
                    worksheet.Cells[count, 27].Value = qcRebar.Weigth;
                    if (!string.IsNullOrEmpty(qcRebar.Sheet))
                        worksheet.Cells[count, 28].Value = qcRebar.Sheet;
                    if (!string.IsNullOrEmpty(qcRebar.IdsGroup))
                        worksheet.Cells[count, 30].Value = qcRebar.IdsGroup;
                    count++;
                }
                // Save writes the filled workbook to the file in ViewTools.path. A second copy
                // goes to the model's .qc folder only when TeklaTools.CreateLogFolder returns
                // true.
                excelPackage.Save();
                if (TeklaTools.CreateLogFolder())
                {
                    excelPackage.SaveAs(new FileInfo(TeklaTools.ModelPath + $@"/.qc/{TeklaTools.NameFile}.xlsx"));
                }
            }
            // Lanza el explorador de archivos
            System.Diagnostics.Process.Start(ViewTools.path);
            return true;
        }
        public static bool ValidateRebars()
        {
            // A null list and an empty list both fall through to the warning and return false.
            if (ViewTools.qcRebars != null)
                if (ViewTools.qcRebars.Any())
                {
                    return true;
                }

            MessageView message = new MessageView("Warning message", "There are no reinforcements to send to production");
            message.ShowDialog();
            return false;
        }
        public static void ChangeParemeterPublishCode()
        {
            // Only items that have a model rebar get QC_PUBLISH set to the export name; items
            // whose rebar is null are skipped without notice.
            foreach (var item in ViewTools.qcRebars)
            {
                var reinforcement = item.rebar;

                if (reinforcement == null)
                {
                    continue;
                }

                reinforcement.SetUserProperty("QC_PUBLISH", TeklaTools.NameFile);
            }
        }
    }
}
