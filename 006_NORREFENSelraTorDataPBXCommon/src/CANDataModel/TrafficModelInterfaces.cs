/*
 * Interfaces shared by signals and boxes: child enumeration, function-block id, start bit, a sort
 * value, and the MSIG and MUX contracts. MUX and MSIG both extend the start-bit interface.
 */
namespace NORREFEN.SelraTor.Data.PBXCommon.CANDataModel
{
    using System.Collections.Generic;

    public interface IHasChildCANSignals
    {
        IEnumerable<CANSignal> ChildSignals { get; }
    }

    public interface IHasFbAssociated
    {
        int FBIDSimple { get; set; }
    }

    public interface ICANSignal_HasStartBit : IHasFbAssociated
    {
        byte sBit { get; set; }
    }

    public interface ISingleValueSortable
    {
        int ValueToBeSorted { get; }
    }

    public interface ICANSignal_MSIG : IHasFbAssociated, ICANSignal_HasStartBit
    {
        int RCValue { get; set; }
    }

    /// <summary>
    /// Implementations cast each added or removed MSIG to their own concrete type, so the wrong
    /// direction throws InvalidCastException.
    /// </summary>
    public interface ICANSignal_MUX : IHasFbAssociated, ICANSignal_HasStartBit
    {
        IEnumerable<ICANSignal_MSIG> MultiplexedSignals { get; }

        ICANSignal_MUX CreateNewFromThis();

        void AddMultiplexedSignal(ICANSignal_MSIG signal);
        void RemoveMultiplexedSignal(ICANSignal_MSIG signal);
    }
}
