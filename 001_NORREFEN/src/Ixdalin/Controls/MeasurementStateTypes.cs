/*
 * Four serializable states numbered 0 to 3; MissingDataSource is the default value.
 */
using System;

namespace NORREFEN.Ixdalin.Controls
{
    [Serializable]
    public enum MeasurementStateTypes
    {
        MissingDataSource,
        Offline,
        Valid,
        Hidden
    }
}
