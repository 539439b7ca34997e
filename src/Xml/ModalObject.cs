/**
* ModalObject.cs
* 模版实体类
*/ 

namespace XPrintLib.Xml
{
    /// <summary>
    /// Plain data holder; every field starts null because the constructor sets nothing.
    /// </summary>
    public class ModalObject
    {
        public string PrintModalName;
        public string XmlModal;
        public byte[] BackImg;
        public ModalObject()
        {
        }
    }

}
