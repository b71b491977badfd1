using System.Drawing;
using GALVEFEN;

namespace TTPlugins
{
	/// <summary>
	/// IIndicator class
	/// </summary>
    public abstract class IIndicator
    {
        /// <summary>
        /// Returns the names of the indicators provided by this class
        /// </summary>
        public abstract string[] getIndicatorNames();

        /// <summary>
        /// Implement this method when you need to rebuild an indictor based upon new price data
        /// </summary>
        /// <param name="priceData">The price data.</param>
        public abstract IndicatorItem[] buildIndicator(PriceData priceData, ChartParameterSet parameters);

        /// <summary>
        /// Supplies the parameter set that the caller later passes back into buildIndicator, so the
        /// two methods must describe the same settings.
        /// </summary>
        public abstract ChartParameterSet getParameters();
    }

    public enum ChartStyle
    {
        /// <summary>
        /// The explicit values fix each style's integer, so existing numeric uses keep their
        /// meaning if members are reordered.
        /// </summary>
        LINE = 0,
        HISTOGRAM = 1
    }

    /// <summary>
    /// A return item for each indicator that is created 
    /// using the IIndicator's BuildIndicator function
    /// </summary>
    public class IndicatorItem
    {
        /// <summary>
        /// One value per indicator point, held as float.
        /// </summary>
        public float[] indicatorPrices;
        public TTPlugins.ChartStyle chartStyle;
        public string legendText;
        public Color legendColour;
        public int indicatorPeriod;
        public string itemName;
    }
}
