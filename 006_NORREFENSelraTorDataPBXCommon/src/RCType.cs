namespace NORREFEN.SelraTor.Data.PBXCommon
{
    using System.Xml.Serialization;

    /// <summary>
    /// Specifies the type of a CAN signal.
    /// </summary>
    public enum RCType 
    { 
        /// <summary>
        /// Simple signal.
        /// </summary>
        SIG, 

        /// <summary>
        /// Multiplexed signal.
        /// </summary>
        MUX, 

        /// <summary>
        /// Multiplexed signal version.
        /// </summary>
        MSIG 
    }
}
