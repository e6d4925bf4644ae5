/*
 * Holds a number that ranks a property among the XML attributes.
 */
namespace NORREFEN.SelraTor.Data.PBXCommon.CANDataModel
{
    using System;
    using System.Xml.Serialization;


    public class XmlAttributeOrderAttribute : System.Attribute
    {
        public Int32 OrderNo { get; }
        public XmlAttributeOrderAttribute(Int32 orderNo)
        {
            this.OrderNo = orderNo;
        }
    }
}
