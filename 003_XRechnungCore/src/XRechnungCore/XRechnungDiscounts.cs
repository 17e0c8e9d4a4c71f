namespace XRechnungCore
{
    /// <summary>
    /// Entität Nachlass
    /// </summary>
    public class XRechnungDiscounts
    {
        /// <summary>
        /// Laufende Nummer
        /// </summary>
        public int Number { get; set; }

        /// <summary>
        /// Gibt an, ob es sich um einen Zuschlag oder Nachlass handelt
        /// </summary>
        public bool Indicator { get; set; }

        /// <summary>
        /// BaseAmount has no doc comment. It is stored alongside ActualAmount and
        /// PerceptibleRateInPercent and is never computed from them here.
        /// </summary>
        public decimal BaseAmount { get; set; }

        /// <summary>
        /// Spezifizierte Nachlässe Zuschläge / Betrag
        /// </summary>
        public decimal ActualAmount { get; set; }

        /// <summary>
        /// Spezifizierte Nachlässe Zuschläge / Grund
        /// </summary>
        public string Reason { get; set; }

        /// <summary>
        /// Spezifizierte Nachlässe Zuschläge / Grund Code
        /// </summary>
        public string TypeCode { get; set; }

        /// <summary>
        /// Spezifizierte Nachlässe Zuschläge / MWSt Kategorie  Code
        /// </summary>
        public string CategoryCode { get; set; }

        /// <summary>
        /// Spezifizierte Nachlässe Zuschläge / Prozentsatz
        /// </summary>
        public decimal PerceptibleRateInPercent { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="XRechnungDiscounts"/> class.
        /// </summary>
        /// <param name="number">The number.</param>
        /// <param name="indicator">if set to <see langword="true"/> [indicator].</param>
        /// <param name="baseAmount">The base amount.</param>
        /// <param name="actualAmount">The actual amount.</param>
        /// <param name="reason">The reason.</param>
        /// <param name="typeCode">The type code.</param>
        /// <param name="categoryCode">The category code.</param>
        /// <param name="perceptibleRateInPercent">The perceptible rate in percent.</param>
        public XRechnungDiscounts(int number, bool indicator, decimal baseAmount, decimal actualAmount, string reason, string typeCode, string categoryCode, decimal perceptibleRateInPercent)
        {
            // All values are stored unchanged. The class never checks ActualAmount against
            // BaseAmount and PerceptibleRateInPercent. For example, base 200 at 5 percent would
            // give 10, but any ActualAmount is accepted.
            Number = number;
            Indicator = indicator;
            BaseAmount = baseAmount;
            ActualAmount = actualAmount;
            Reason = reason;
            TypeCode = typeCode;
            CategoryCode = categoryCode;
            PerceptibleRateInPercent = perceptibleRateInPercent;
        }
    }
}
