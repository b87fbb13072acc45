// Replacement for the QC library's rebar entity: the fields of one bar, or of one group of bars,
// of the bending schedule.
using System;
using System.Collections.Generic;
using Tekla.Structures.Model;

namespace QCLibraryTekla
{
    public class QCRebar
    {
        public string Ubication { get; set; }
        public string Level { get; set; }
        public string Aplication { get; set; }
        public string Type { get; set; }
        public int Number_Element { get; set; }
        public string Code { get; set; }
        public string Shape { get; set; }
        public string QCDimRE { get; set; }
        public string QCDimRD { get; set; }
        public string QCDimA { get; set; }
        public string QCDimB { get; set; }
        public string QCDimC { get; set; }
        public string QCDimD { get; set; }
        public string QCDimE { get; set; }
        public string QCDimF { get; set; }
        public string QCDimG { get; set; }
        public string QCDimH { get; set; }
        public string QCDimI { get; set; }
        public string QCDimAlfa { get; set; }
        public string QCDimBeta { get; set; }
        public string QCDimGamma { get; set; }
        public int Count { get; set; }
        public int Total { get; set; }
        public double Diameter { get; set; }
        public string DiameterString { get; set; }
        public double Length { get; set; }
        public double LengthFh { get; set; }
        public double Weigth { get; set; }
        public string Sheet { get; set; }
        public string Op { get; set; }
        public string Id { get; set; }
        public Guid GuidRb { get; set; }
        public int Do { get; set; }
        public int Ho { get; set; }
        public string IdsGroup { get; set; }
        public string Public_Code { get; set; }
        public Reinforcement rebar { get; set; }
        public List<Reinforcement> rebarGroup { get; set; }
    }
}
