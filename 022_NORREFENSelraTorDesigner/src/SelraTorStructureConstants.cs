namespace NORREFEN.SelraTor.Designer
{
    /// <summary>
    /// Names of the structure's catalogue function blocks.
    /// </summary>
    internal static class SelraTorStructureConstants
    {
        internal static class Catblocks
        {
            internal static class LogCat
            {
                internal static class NonVolatileItems
                {
                    internal static class CatalogueFunctionBlockFunctionNames
                    {
                        /// <summary>
                        /// The non-volatile integer block; "ECU_" + this names its channel setting.
                        /// </summary>
                        public const string NonVolatileI = "NonVolatileI";
                    }
                }
            }
        }
    }
}
