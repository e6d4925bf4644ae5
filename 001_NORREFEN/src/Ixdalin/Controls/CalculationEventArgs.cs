using System;
using System.ComponentModel;

namespace NORREFEN.Ixdalin.Controls
{
    /// <summary>
    /// Contains event data for calculation related events for <see cref="XCalculationTextBox"/>.
    /// </summary>
    public class CalculationEventArgs : System.ComponentModel.CancelEventArgs
    {
        /// <summary>
        /// Gets the calculation mode.
        /// </summary>
        public CalculationModes CalculationMode { get; private set; }
        
        /// <summary>
        /// Gets or sets the calculation value.
        /// </summary>
        public Object CalculationValue { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="CalculationEventArgs"/> is handled.
        /// </summary>
        /// <value><c>true</c> if handled; otherwise, <c>false</c>.</value>
        public Boolean Handled { get; set; }
 
        /// <summary>
        /// Initializes a new instance of the <see cref="CalculationEventArgs"/> class.
        /// </summary>
        /// <param name="calculationMode">The calculation mode.</param>
        public CalculationEventArgs(CalculationModes calculationMode)
        {
            // The mode has a private setter, so it stays fixed once the instance is built. Handled
            // starts false and is independent of the inherited Cancel flag.
            CalculationMode = calculationMode;
        }
	
        /// <summary>
        /// Initializes a new instance of the <see cref="CalculationEventArgs"/> class.
        /// </summary>
        /// <param name="calculationMode">The calculation mode.</param>
        /// <param name="calculationValue">The calculation value.</param>
        public CalculationEventArgs(CalculationModes calculationMode, Object calculationValue) : this(calculationMode)
        {
            // The chained constructor sets the mode first. The value is stored as given, with no
            // null check.
            CalculationValue = calculationValue;
        }        
    }
}
