using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using ADB = Autodesk.Revit.DB;

namespace ControlRevit
{
    /// <summary>
    /// normal data of a Project parameter are as following
    /// </summary>
    class ProjectParameterData
    {
        public Definition Definition;
        public ElementBinding Binding;
        public string Name;
        /// <summary>
        /// IsShared is only meaningful when this is true; both start false, so an unknown status
        /// reads as not shared.
        /// </summary>
        public bool IsSharedStatusKnown = false;
        public bool IsShared = false;
        /// <summary>
        /// Left null unless set.
        /// </summary>
        public string GUID;
    }
}
