// Stand-in for the maker's application message library (namespace AppMsg), which cannot be had here.
// It holds only the types and members that src/ uses, as public fields that XmlSerializer writes.
using System.Collections.Generic;
using CvEntitiesMsg;
using CVGuiMsg;

namespace AppMsg
{
    /// <summary>
    /// A reply that carries only an error code and message.
    /// </summary>
    public class GenericResp
    {
        public int errorCode;
        public string errorMessage;
    }

    public class GetClientPropertiesRequest
    {
        public Associations association;
        public ListOptions filterOptions;
    }

    public class ListOptions
    {
        public ListPropertyLevels propertyLevel;
        public List<GenericEntity> ChildrenEntity;
    }

    /// <summary>
    /// No member of it is used here.
    /// </summary>
    public class ListPropertyLevels
    {
    }
}
