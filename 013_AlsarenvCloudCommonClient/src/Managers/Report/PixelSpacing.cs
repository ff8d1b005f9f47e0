namespace Alsaren.vCloud.Common.Client.Managers.Report
{
    /// <summary>
    /// One pixel's physical width and height; both stay 1 unless set, so an instance from the
    /// parameterless constructor maps one pixel to one unit on each axis.
    /// </summary>
    public class PixelSpacing
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the length of the physical Delta X.
        /// </summary>
        /// <value>
        /// The length of the physical Delta X.
        /// </value>
        public double PhysicalDeltaX
        {
            get
            {
                return this._physicalDeltaX;
            }

            // Any double is stored as given, including zero, negative or NaN; no check is made.
            set
            {
                this._physicalDeltaX = value;
            }
        }

        /// <summary>
        /// Gets or sets the length of the physical Delta Y.
        /// </summary>
        /// <value>
        /// The length of the physical Delta Y.
        /// </value>
        public double PhysicalDeltaY
        {
            get
            {
                return this._physicalDeltaY;
            }

            set
            {
                this._physicalDeltaY = value;
            }
        }

        #endregion

        #region Private Field

        /// <summary>
        /// The _physical delta y
        /// </summary>
        private double _physicalDeltaY = 1;

        /// <summary>
        /// The _physical delta x
        /// </summary>
        private double _physicalDeltaX = 1;

        #endregion

        #region ConStructor

        /// <summary>
        /// Initializes a new instance of the <see cref="PixelSpacing"/> class.
        /// </summary>
        /// <param name="physicalDeltaX">The physical delta x.</param>
        /// <param name="physicalDeltaY">The physical delta y.</param>
        public PixelSpacing(double physicalDeltaX, double physicalDeltaY)
        {
            // Values passed here replace the defaults of 1; with no arguments the field
            // initializers keep both at 1.
            this._physicalDeltaX = physicalDeltaX;
            this._physicalDeltaY = physicalDeltaY;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PixelSpacing"/> class.
        /// </summary>
        public PixelSpacing()
        {
        }

        #endregion
    }
}
