/*
 * Serializable XML record carrying a response code, a challenge and an IV, the last two written as
 * base64 element text.
 */
using System.Xml.Serialization;

[XmlType(Namespace = "http://vendor.example/")]
public class ChallengeData 
{
    public int ResponseCode;

    [XmlElementAttribute(DataType = "base64Binary")]
    public byte[] Challenge;

    [XmlElementAttribute(DataType = "base64Binary")]
    public byte[] IV;
}
