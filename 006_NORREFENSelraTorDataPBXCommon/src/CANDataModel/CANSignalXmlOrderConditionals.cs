/*
 * Declares two attributes: an empty marker, and one that stores a method name and can bind that
 * method on a given CANMb_Out as a parameterless Boolean delegate.
 */
namespace NORREFEN.SelraTor.Data.PBXCommon.CANDataModel
{
    using System;
    using System.Xml.Serialization;


    public class NoXmlAttributeCreationAttribute : Attribute
    {
    }

    public class XmlAttributeConditionalAttribute : Attribute
    {
        private readonly System.Type _delegateType;
        private readonly string _delegateName;
        public CANMb_Out.IsEventTriggeredSelectedDelegate ConditionalFunction { get; private set; }

        public XmlAttributeConditionalAttribute(Type delegateType, string delegateName)
        {
            this._delegateType = delegateType;
            this._delegateName = delegateName;
        }


        /// <summary>
        /// ConditionalFunction stays null until this runs. CreateDelegate throws ArgumentException
        /// when the stored name does not match a suitable method.
        /// </summary>
        public void UpdateConditionalDelegte(CANMb_Out canOut)
        {
            this.ConditionalFunction = (CANMb_Out.IsEventTriggeredSelectedDelegate)Delegate.CreateDelegate(typeof(CANMb_Out.IsEventTriggeredSelectedDelegate), canOut, this._delegateName);
        }
    }
}
