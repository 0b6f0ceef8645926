using System.Collections.Generic;

namespace AutoGRAPHFieldsProcessing
{
    using ReportView = List<KeyValuePair<string, string>>;
    /// <summary>
    /// Plain data holder for one vehicle's work on one plot; it computes nothing and keeps no rule
    /// between its areas.
    /// </summary>
    public class Report
    {
        /// <summary>
        /// Plot and vehicle names are kept as given.
        /// </summary>
        public string PolygonName { get; set; }
        public string CarName { get; set; }
        
        //Общая площадь
        public double TotalSquare { get; set; }
        
        //Полностью выполненные дубли
        public double ComplSquare { get; set; }
        
        //Перевыполненныe
        public double OverSquare { get; set; }
        
        //Максимальное количество перевыполнений за один проход
        public double OverCntrMax { get; set; }
    }

}
