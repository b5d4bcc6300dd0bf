// Stand-in for the maker's entity message library (namespace CvEntitiesMsg), which cannot be had here.
// It holds only the types and members that src/ uses, as public fields that XmlSerializer writes.
using System.Collections.Generic;

namespace CvEntitiesMsg
{
    /// <summary>
    /// Output format flags of a processing instruction.
    /// </summary>
    public class PIOutputFormatFlags
    {
        public bool skipIdToNameConversion;
        public bool formatted;
        public bool elementBased;
    }

    /// <summary>
    /// One name/value attribute of a processing instruction.
    /// </summary>
    public class NameValue
    {
        public string name;
        public string value;
    }

    public class LocaleEntity
    {
        public int localeId;
    }

    public class UserEntity
    {
        public int userId;
    }

    public class GenericEntity
    {
        public int appGroupId;
        public int applicationId;
    }

    /// <summary>
    /// The processing-instruction message sent beside each request.
    /// </summary>
    public class ProcessingInstructionInfo
    {
        public List<NameValue> attributes;
        public LocaleEntity locale;
        public UserEntity user;
        public PIOutputFormatFlags formatFlags;
    }
}
