/*
 * Edits a Revit project document: loading families, placing instances and point loads, changing
 * type, instance and project-information parameters, grouping elements, binding shared parameters
 * to categories, switching or reading plan views, and setting global parameters. Each editing
 * method opens its own Transaction and commits on success. When an exception is raised inside its
 * try block, the method rolls back, stores the exception in ErrorMessage and returns null or
 * false. The shared-parameter methods first read the existing bindings through
 * GetProjectParameterData. They then either widen a matching binding with
 * AddProjectParameterBinding, or bind a definition from the group named "Template" in the shared
 * parameter file. FamilyOption supplies the answers Revit asks for when a family being loaded
 * already exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Structure;

namespace ControlRevit
{
    public class ProjectControl
    {
        /// <summary>
        /// Set only inside catch blocks. A success never clears it, and some failures leave it
        /// untouched (for example, ChangeTypeParameter finding no name match), so it may hold an
        /// exception from an earlier call.
        /// </summary>
        public System.Exception ErrorMessage { get; private set; }
        public ProjectControl()
        {
            
        }

        /// <summary>
        /// Loads with FamilyOption first, so a family already in the project is reloaded according
        /// to its answers. If that call returns false, the plain overload is tried and its result
        /// is ignored. Returns the out family, or null after an exception.
        /// </summary>
        public Family LoadFamily(Document doc, string path)
        {
            using (Transaction trans = new Transaction(doc, "Family Load"))
            {
                Family family = null;
                FamilyOption opt = new FamilyOption();
                try
                {
                    trans.Start();
                    
                    if (!doc.LoadFamily(path, opt, out family))
                    {
                        doc.LoadFamily(path, out family);
                    }
                    
                    trans.Commit();
                }
                catch (Exception ex)
                {
                    ErrorMessage = ex;
                    trans.RollBack();
                    family = null;
                }
                trans.Dispose();
            return family;
            }
        }

        //Create instance
        public FamilyInstance CreateInstance(Document doc, Family family, XYZ location)
        {
            // Uses the same symbol choice as the family-document version: fs ends as the family's
            // last symbol, and an empty family leaves it null, so fs.IsActive throws into the
            // catch.
            FamilyInstance fi = null;
            FamilySymbol fs = null;
            

            //Family 확인
            try
            {
                foreach (ElementId id in family.GetFamilySymbolIds())
                {
                    fs = family.Document.GetElement(id) as FamilySymbol;
                }
            }
            catch (Exception ex)
            {
                ErrorMessage = ex;
                // A null family lands here before any transaction starts, and its exception is
                // kept in ErrorMessage.
                return null;
            }

            //인스턴스 생성
            using (Transaction trans = new Transaction(doc, "Create Instance"))
            {
                try
                {
                    trans.Start();

                    if (!fs.IsActive)
                    {
                        fs.Activate();
                    }

                    // doc.Create is the creation object of a project document.
                    fi = doc.Create.NewFamilyInstance(location, fs, Autodesk.Revit.DB.Structure.StructuralType.NonStructural);
                    
                    trans.Commit();
                }
                catch(Exception ex)
                {
                    ErrorMessage = ex;
                    trans.RollBack();
                    fi = null;
                }
            }
            return fi;
        }

        //Create instance by Family Type Name
        public FamilyInstance CreateInstance(Document doc, Family family, string symbol_name, XYZ location)
        {
            FamilyInstance fi = null;
            FamilySymbol fs = null;

            //Family 확인
            try
            {

                foreach (ElementId id in family.GetFamilySymbolIds())
                {
                    fs = family.Document.GetElement(id) as FamilySymbol;
                    // Stops at the first type whose name contains symbol_name, using a
                    // case-sensitive substring test. With types "600x600" and "900x900", "900"
                    // picks the second, and an empty symbol_name always picks the first.
                    if (fs.Name.Contains(symbol_name)) { break; }
                }
                // If the loop finishes with no match, fs is the last type, the same test fails
                // again, and the exception thrown below is recorded. An empty family leaves fs
                // null, so reading fs.Name throws instead.
                if (!fs.Name.Contains(symbol_name))
                {
                    throw new ArgumentException("No family type name contains " + symbol_name + ".");
                }
            }
            catch (Exception ex)
            {
                ErrorMessage = ex;
                return null;
            }

            //인스턴스 생성
            using (Transaction trans = new Transaction(doc, "Create Instance"))
            {
                // Fetched before Start and passed to Commit, so the commit runs with forced modal
                // failure handling switched off.
                FailureHandlingOptions failOpt = trans.GetFailureHandlingOptions();
                failOpt.SetForcedModalHandling(false);

                try
                {
                    trans.Start();

                    if (!fs.IsActive)
                    {
                        fs.Activate();
                    }

                    fi = doc.Create.NewFamilyInstance(location, fs, Autodesk.Revit.DB.Structure.StructuralType.NonStructural);

                    trans.Commit(failOpt);
                }
                catch(Exception ex)
                {
                    ErrorMessage = ex;
                    trans.RollBack();
                    fi = null;
                }
            }
            return fi;
        }

        //PointLoad Class
        #region Create Revit Element

        //Create Pointload
        public PointLoad CreatePointLoad(Document doc, XYZ create_pt, XYZ force)
        {
            // Creates a point load at create_pt with the given force vector and a zero moment; the
            // load type and plane arguments are passed as null.
            PointLoad pl = null;
            XYZ Moment = new XYZ(0,0,0);

            using (Transaction trans = new Transaction(doc, "Create PointLoad"))
            {
                try
                {
                    trans.Start();
                    pl = PointLoad.Create(doc, create_pt, force, Moment, null, null);
                    trans.Commit();
                }
                catch (Exception ex)
                {
                    ErrorMessage = ex;
                    trans.RollBack();
                    pl = null;
                }
            }

            return pl;
        }

        #endregion

        //Parameter Class
        #region Parameter Class

        //Change minFamily's Parameter of Logic Type
        public bool ChangeTypeParameter(Document doc, FamilyInstance fi, string parameterName, string value)
        {
            // Changes a parameter of the instance's type, so every instance of that type is
            // affected. The first parameter, in GetOrderedParameters order, whose name contains
            // parameterName is set from the text: "Width" also matches "Frame Width" if that one
            // comes first.
            bool flag = false;
            IList<Parameter> orderedParams = fi.Symbol.GetOrderedParameters();

            using (Transaction trans = new Transaction(doc, "Change TypeParameter"))
            {
                try
                {
                    foreach (Parameter parameter in orderedParams)
                    {
                        if (parameter.Definition.Name.Contains(parameterName))
                        {
                            // The transaction is opened only on a match. When nothing matches, the
                            // method returns false without touching the document or ErrorMessage.
                            trans.Start();
                            // flag is Parameter.Set's own result; the text is written as given,
                            // with no parsing.
                            flag = parameter.Set(value);
                            trans.Commit();
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    ErrorMessage = ex;
                    trans.RollBack();
                    flag = false;
                }
            }

            return flag;
        }

        //Change minFamily's Parameter of Logic Instance
        public bool ChangeInstanceParameter(Document doc, FamilyInstance fi, string parameterName, string value)
        {
            bool flag = false;
            // The name lookup runs outside the try, so anything it throws goes to the caller
            // instead of into ErrorMessage.
            Parameter NowParameter = fi.ParametersMap[parameterName];

            using (Transaction trans = new Transaction(doc, "ChangeInstanceParameter"))
            {
                try
                {
                    trans.Start();
                    flag = NowParameter.Set(value);
                    trans.Commit();
                }
                catch (Exception ex)
                {
                    ErrorMessage = ex;
                    trans.RollBack();
                    flag = false;
                }
            }

            return flag;
        }

        public Group CreateGroup(Document doc, Autodesk.Revit.Creation.Document cdoc, ICollection<ElementId> ids)
        {
            // The group is built through cdoc while the transaction is opened on doc, so cdoc has
            // to belong to doc, as doc.Create does.
            using (Transaction trans = new Transaction(doc, "Create Group"))
            {
                Group gp = null;
                try
                {
                    trans.Start(); gp = cdoc.NewGroup(ids); trans.Commit();
                }
                catch (Exception ex)
                {
                    ErrorMessage = ex;
                    trans.RollBack();
                    gp = null;
                }
                // Returns the new group, or null after a rollback.
                return gp;
            }
        }

        #endregion

        //View Class
        #region View Class

        //Switch ViewPlan
        public bool SwitchViewPlan(UIDocument uidoc, Document doc)
        {
            // Ensures a floor plan is active. If the active view already is one, nothing changes
            // and the method returns true. Otherwise it switches to the first collected plan whose
            // name contains "1F", and returns false when no name matches.
            bool flag = false;
            ElementCategoryFilter categoryFilter = new ElementCategoryFilter(BuiltInCategory.OST_Views);
            IList<Element> elements = new FilteredElementCollector(doc).WherePasses(categoryFilter).WhereElementIsNotElementType().ToElements();
            List<ViewPlan> viewList = new List<ViewPlan>();

            foreach(Element element in elements)
            {
                // Compares exact runtime types, so only elements whose class is ViewPlan itself
                // are kept. Ceiling plans are also ViewPlan objects, so one named with "1F" can be
                // chosen.
                if(element.GetType() == typeof(ViewPlan))
                {
                    viewList.Add(element as ViewPlan);
                }
            }


            try
            {
                if (uidoc.ActiveView.ViewType == ViewType.FloorPlan) { flag = true; }
                else
                {
                    foreach (View view in viewList)
                    {
                        if (view.Name.Contains("1F"))
                        {
                            // The active view is changed through the UIDocument, outside any
                            // transaction.
                            uidoc.ActiveView = view;
                            flag = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorMessage = ex;
                flag = false;
            }
            return flag;
        }

        //Get View Height
        public double GetViewPlanHeight(UIDocument uidoc, Document doc,string floor)
        {
            // Returns Origin.Z, in internal units, of the first collected plan whose name contains
            // floor, or 0.0 when none matches. The test is a substring match, so floor "1F" also
            // matches "11F" if that view comes first.
            double height= 0.0;
            ElementCategoryFilter categoryFilter = new ElementCategoryFilter(BuiltInCategory.OST_Views);
            IList<Element> elements = new FilteredElementCollector(doc).WherePasses(categoryFilter).WhereElementIsNotElementType().ToElements();
            List<ViewPlan> viewList = new List<ViewPlan>();

            foreach (Element element in elements)
            {
                if (element.GetType() == typeof(ViewPlan))
                {
                    viewList.Add(element as ViewPlan);
                }
            }
            
            foreach (View view in viewList)
            {
                if(view.Name.Contains(floor))
                {
                    height = view.Origin.Z;
                    break;
                }
            }

            return height;
        }
        #endregion

        //Space, Project Info Class
        #region Assign Solution Of Project
        public bool SetProjectInfoItem(Document doc, string parameterName, string value)
        {
            // Sets a project-information parameter from text. The outer try catches a failed
            // lookup of parameterName and the inner one catches a failed write; both record the
            // exception and return false.
            bool flag = false;
            ParameterMap pm = doc.ProjectInformation.ParametersMap;

            try
            {
                Parameter paramter = pm[parameterName];

                using (Transaction trans = new Transaction(doc, "ChangeProjectInfo"))
                {
                    try
                    {
                        trans.Start();
                        // Set(string) writes the text as it is, unlike CreateProjectInfoItem,
                        // which parses numbers by storage type.
                        flag = paramter.Set(value);
                        trans.Commit();
                    }
                    catch (Exception ex)
                    {
                        ErrorMessage = ex;
                        trans.RollBack();
                        flag = false;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorMessage = ex;
                flag = false;
            }

            return flag;
        }

        public bool CreateProjectInfoItem(Document doc, string parameterName, string value, BuiltInParameterGroup pg , BuiltInCategory cat, string sharedParamsFile)
        {
            // Makes sure parameterName is bound to the project-information category, then writes
            // value into it, all within one transaction.
            Element element = new FilteredElementCollector(doc).OfCategory(BuiltInCategory.OST_ProjectInformation).FirstElement();
            CategorySet cSet = new CategorySet();

            cSet.Insert(element.Category);

            List<ProjectParameterData> pData = GetProjectParameterData(doc);

            // This changes the application-wide shared parameter file path and does not restore
            // it, so later code in the session sees sharedParamsFile.
            doc.Application.SharedParametersFilename = sharedParamsFile;
            bool flag = false;
            ProjectParameterData pd = null;


            // The loop does not break, so if several bindings share the name, the last one is
            // kept.
            foreach (ProjectParameterData item in pData)
            {
                if (item.Name == parameterName)
                {
                    pd = item;
                }
            }

            using (Transaction trans = new Transaction(doc, "CreateProjectInfo"))
            {
                try
                {
                    trans.Start();

                    // An existing binding gains the category only when it is an instance binding;
                    // see AddProjectParameterBinding.
                    if (pd != null)
                    {
                        if (!AddProjectParameterBinding(doc, pd, element.Category))
                        {
                            flag = false;
                        }
                    }
                    else
                    {
                        // The definition is looked up by exact name in the group named "Template"
                        // and bound as an instance parameter under pg. If the file cannot be
                        // opened or no definition matches, nothing is bound, and the ParametersMap
                        // lookup below fails into the catch.
                        foreach (DefinitionGroup defGroup in doc.Application.OpenSharedParameterFile().Groups)
                        {
                            if (defGroup.Name == "Template")
                            {
                                foreach (Definition def in defGroup.Definitions)
                                {
                                    if (def.Name == parameterName)
                                    {
                                        InstanceBinding instanceBinding = doc.Application.Create.NewInstanceBinding(cSet);
                                        doc.ParameterBindings.Insert(def, instanceBinding, pg);
                                    }
                                }
                            }
                        }
                    }

                    // Numbers are parsed and stored with no unit conversion: for a Double
                    // parameter, "12.5" is stored as 12.5 in internal units.
                    Parameter parameter = doc.ProjectInformation.ParametersMap[parameterName];

                    if (parameter.StorageType == StorageType.Double)
                    {
                        parameter.Set(Double.Parse(value));
                    }
                    else if (parameter.StorageType == StorageType.Integer)
                    {
                        parameter.Set(Int32.Parse(value));
                    }
                    else if (parameter.StorageType == StorageType.String)
                    {
                        parameter.Set(value);
                    }

                    trans.Commit();
                    flag = true;
                }
                catch (Exception ex)
                {
                    ErrorMessage = ex;
                    trans.RollBack();
                    flag = false;
                }
            }

            return flag;
        }

        public bool CreateSpaceItem(Document doc, string parameterName, string value, BuiltInParameterGroup pg, BuiltInCategory cat, string sharedParamsFile)
        {
            // Binds parameterName to the MEP Spaces category the same way CreateProjectInfoItem
            // does, but writes no value. The category comes from an existing space, so a model
            // with no spaces returns false at once, with no error recorded.
            Element element = new FilteredElementCollector(doc).OfCategory(BuiltInCategory.OST_MEPSpaces).FirstElement();
            
            if(element == null) { return false; }
            
            CategorySet cSet = new CategorySet();

            cSet.Insert(element.Category);

            List<ProjectParameterData> pData = GetProjectParameterData(doc);

            doc.Application.SharedParametersFilename = sharedParamsFile;
            bool flag = false;
            ProjectParameterData pd = null;


            foreach (ProjectParameterData item in pData)
            {
                if (item.Name == parameterName)
                {
                    pd = item;
                }
            }

            using (Transaction trans = new Transaction(doc, "CreateSpaceParameter"))
            {
                try
                {
                    trans.Start();

                    if(pd != null)
                    {
                        if (!AddProjectParameterBinding(doc, pd, element.Category))
                        {
                            flag = false;
                        }
                    }
                    else
                    {
                        foreach (DefinitionGroup defGroup in doc.Application.OpenSharedParameterFile().Groups)
                        {
                            if (defGroup.Name == "Template")
                            {
                                foreach (Definition def in defGroup.Definitions)
                                {
                                    if (def.Name == parameterName)
                                    {
                                        InstanceBinding instanceBinding = doc.Application.Create.NewInstanceBinding(cSet);
                                        doc.ParameterBindings.Insert(def, instanceBinding, pg);
                                    }
                                }
                            }
                        }
                    }

                    trans.Commit();
                    flag = true;
                }
                catch (Exception ex)
                {
                    ErrorMessage = ex;
                    trans.RollBack();
                    flag = false;
                }
            }
            
            return flag;
        }

        #region Create Shared Parameter

        //ProjectParameterData
        static List<ProjectParameterData> GetProjectParameterData(Document doc)
        {
            // Lists each definition bound in the project with its name and binding, in the
            // iteration order of doc.ParameterBindings. Binding is null for any entry whose
            // binding is not an ElementBinding.
            if (null == doc)
            {
                throw new ArgumentNullException("doc");
            }

            if (doc.IsFamilyDocument)
            {
                throw new Exception("doc can not be a family document.");
            }

            List<ProjectParameterData> ret = new List<ProjectParameterData>();

            DefinitionBindingMapIterator it = doc.ParameterBindings.ForwardIterator();
            while (it.MoveNext())
            {
                ProjectParameterData ppd = new ProjectParameterData();
                ppd.Definition = it.Key;
                ppd.Name = it.Key.Name;
                ppd.Binding = it.Current as ElementBinding;
                ret.Add(ppd);
            }

            return ret;
        }


        // Add a data binding for an already-existing ProjectParameterData
        // (keeping all the same properties and values as before).
        //add project
        static bool AddProjectParameterBinding(
          Document doc,
          ProjectParameterData prjParamData,
          Category cat)
        {
            if (null == doc)
            {
                throw new ArgumentNullException("doc");
            }

            if (doc.IsFamilyDocument)
            {
                throw new Exception("doc can not be a family document.");
            }

            if (null == prjParamData)
            {
                throw new ArgumentNullException("projectParameterData");
            }

            if (null == cat)
            {
                throw new ArgumentNullException("category");
            }

            bool newbind = false;

            // Get the associated binding from the data:

            ElementBinding binding = prjParamData.Binding;
            // newCatSet starts from the binding's current categories, so the rebuilt binding keeps
            // every category it had and gains cat only once.
            Autodesk.Revit.DB.CategorySet newCatSet = binding.Categories;

            if (!newCatSet.Contains(cat))
            {
                newCatSet.Insert(cat);
            }

            // Now binding will hold the desired category.
            // Regardless of whether it's instance or type binding,
            // it's now populated, and
            // it can be used for insertion.

            if (binding is InstanceBinding)
            {
                InstanceBinding instanceBinding
                  = doc.Application.Create
                    .NewInstanceBinding(newCatSet);

                // ReInsert swaps in the new binding for a definition that is already bound.
                if (doc.ParameterBindings.ReInsert(
                  prjParamData.Definition, instanceBinding))
                {
                    newbind = true;
                }
            }



            // Stays false for a type binding, which is never reinserted, and for a ReInsert that
            // returns false.
            return newbind;
        }
        #endregion
        #endregion

        //Global Parameter
        #region Create Global Parameter
        public bool CreateGlobalParameter(Document doc, string parameterName, double value, ForgeTypeId pType)
        {
            // Creates or updates a global parameter holding value as a double, all within one
            // transaction.
            ISet<ElementId> elementIds = null;
            GlobalParameter elementParam = null;
            bool status = false;

            using (Transaction trans = new Transaction(doc, "CreateGlobalParameter"))
            {
                if (GlobalParametersManager.AreGlobalParametersAllowed(doc))
                { elementIds = GlobalParametersManager.GetAllGlobalParameters(doc); }

                try
                {
                    trans.Start();

                    // elementIds stays null when global parameters are not allowed, and this line
                    // then throws into the catch, which returns false. A parameter of this name is
                    // set where one exists, and created otherwise.
                    if (elementIds.Count > 0 && GlobalParametersManager.FindByName(doc, parameterName) != ElementId.InvalidElementId)
                    {
                        // Each global parameter whose name equals parameterName exactly gets the
                        // value. pType is not used on this path, so an existing parameter keeps
                        // its type.
                        foreach (ElementId element in elementIds)
                        {
                            elementParam = doc.GetElement(element) as GlobalParameter;
                            if(elementParam.Name == parameterName)
                            {
                                elementParam.SetValue(new DoubleParameterValue(value));
                            }
                        }
                    }
                    else
                    {
                        // pType becomes the new parameter's type. If that type does not store a
                        // double, SetValue throws and the creation is rolled back along with it.
                        elementParam = GlobalParameter.Create(doc, parameterName, pType);
                        elementParam.SetValue(new DoubleParameterValue(value));
                    }
                    

                    trans.Commit(); status = true;
                }
                catch (Exception ex)
                {
                    ErrorMessage = ex;
                    trans.RollBack();
                    status = false;
                }
            }

            return status;
        }

        /// <summary>
        /// Works on global parameters exactly as CreateGlobalParameter does; the only difference is
        /// that a new parameter's type is given as a ParameterType.
        /// </summary>
        public bool CreateSpaceParameter(Document doc, string parameterName, double value, ParameterType pType)
        {
            ISet<ElementId> elementIds = null;
            GlobalParameter elementParam = null;
            bool status = false;

            using (Transaction trans = new Transaction(doc, "CreateSpaceParameter"))
            {
                if (GlobalParametersManager.AreGlobalParametersAllowed(doc))
                { elementIds = GlobalParametersManager.GetAllGlobalParameters(doc); }

                try
                {
                    trans.Start();

                    // elementIds is null when global parameters are not allowed, so reading Count
                    // throws and the method returns false with the exception recorded.
                    if (elementIds.Count > 0 && GlobalParametersManager.FindByName(doc, parameterName) != ElementId.InvalidElementId)
                    {
                        foreach (ElementId element in elementIds)
                        {
                            elementParam = doc.GetElement(element) as GlobalParameter;
                            if (elementParam.Name == parameterName)
                            {
                                elementParam.SetValue(new DoubleParameterValue(value));
                            }
                        }
                    }
                    else
                    {
                        elementParam = GlobalParameter.Create(doc, parameterName, pType);
                        elementParam.SetValue(new DoubleParameterValue(value));
                    }

                    trans.Commit(); status = true;
                }
                catch (Exception ex)
                {
                    ErrorMessage = ex;
                    trans.RollBack();
                    status = false;
                }
            }

            return status;
        }
        #endregion
    }

    /// <summary>
    /// Answers Revit's questions when a family being loaded already exists in the project, and
    /// always lets the load go on.
    /// </summary>
    internal class FamilyOption : IFamilyLoadOptions
    {
        public bool OnSharedFamilyFound(Family sharedFamily,bool familyInUse,out FamilySource source,out bool overwriteParameterValues)
        {
            // Nested shared families keep the version already in the project, and existing
            // parameter values are not overwritten.
            overwriteParameterValues = false;
            source = FamilySource.Project;
            return true;
        }

        public bool OnFamilyFound(bool familyInUse, out bool overwriteParameterValues)
        {
            // Returning true continues the reload while keeping the parameter values already in
            // the project.
            overwriteParameterValues = false;
            return true;
        }
    }
}
