namespace QC_Management_SendProduction
{
    internal class CommonAssemblyInfo
    {
        public static string Number { get => number; set => number = value; }

        private static string number = "1.0.0.0";
    }
}
