/*
 * Static settings shared across the tool. TeklaTools reads them to build names and paths and to
 * choose how bars are selected and weighed, and it stores its selected bars back here.
 */
using System.Collections.Generic;
using Tekla.Structures.Drawing;
using Tekla.Structures.Model;
using ComboBox = System.Windows.Controls.ComboBox;

namespace QC_Management_SendProduction
{
    class ViewTools
    {
        public static string description { get; set; }
        public static System.DateTime date { get; set; }
        public static string path { get; set; }
        public static string user { get; set; }
        public static string prefix { get; set; }
        public static bool selectUserPath { get; set; }
        public static bool lengthIsNotFehab { get; set; }
        public static int optionSelection { get; set; }
        public static List<Drawing> drawingsChecked { get; set; }
        /// <summary>
        /// Written by TeklaTools.GetRebarSelection and read by GetGroupRebar, so selection has to
        /// happen before grouping.
        /// </summary>
        public static List<QCLibraryTekla.QCRebar> qcRebars { get; set; }

        public static List<QCLibraryTekla.QCRebar> qcRebarsGroup { get; set; }
    }
}
