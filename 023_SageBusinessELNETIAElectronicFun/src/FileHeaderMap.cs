namespace Sage.Business.ELNETIA.ElectronicFundsTransfer
{

    /// <summary>
    /// Encapsulation of the AssemblerMap class that clients will use to access the data inside an EFT File
    /// </summary>
    public class FileHeaderMap : AssemblerMap
    { 
        /// <summary>
        /// Set valud in the AssemblerMap from an eFileHeader enum
        /// </summary>
        /// <param name="fieldName">eFileHeader field from which to take the field name</param>
        /// <param name="value">Value to set into the map as a string</param>
        public void SetData(eFileHeader fieldName, string value)
        {
            // The enum member name is used as the map key, so member names must match the strings
            // in FileHeader.Definition.
            this.SetData(fieldName.ToString(), value);
        }
    }
}
