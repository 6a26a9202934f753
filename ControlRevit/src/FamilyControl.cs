/*
 * Makes single changes to Revit families and family instances, each inside its own Transaction.
 * The transaction is committed when the work succeeds and rolled back when anything inside its try
 * block throws, so callers get the new object, true or a number on success, and null, false or 0.0
 * on failure. Loading, type pruning and parameter edits use the document's loader or its
 * FamilyManager. Instance creation, moving and rotating act on placed elements. The class keeps no
 * state, but each call starts a new Transaction, so it cannot be made while the caller already
 * holds one open on the same document; Start then throws and the method reports failure.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace ControlRevit
{
    public class FamilyControl
    {
        public FamilyControl()
        {
            
        }
        //Family Load
        public Family LoadFamily(Document doc, string path)
        {
            // Returns the loaded Family, or null when something throws. doc.LoadFamily returns
            // false without throwing when it loads nothing, for instance when the family is
            // already in the document. In that case the dialog is shown, but the transaction is
            // still committed and the method returns whatever the out parameter holds.
            Family family = null;

            using (Transaction trans = new Transaction(doc, "Load Family"))
            {
                try
                {
                    trans.Start();
                    if (!doc.LoadFamily(path, out family)) {TaskDialog.Show("Unable to load", "Error");}
                    trans.Commit();
                }
                catch
                {
                    trans.RollBack();
                    family = null;
                }
            }

            return family;
        }

        //FamilyTypeChange
        public bool DeleteFamilyType(Document doc, string familyName)
        {
            // Reduces a family document to one type and gives that type the name familyName.
            // Returns true once the transaction commits and false if any step inside it throws.
            bool flag = true;
            FamilyManager familyManager = doc.FamilyManager;
            FamilyTypeSet typeSet = familyManager.Types;
            int num = 0;

            using (Transaction trans = new Transaction(doc,"Delete Family Type"))
            {
                try
                {
                    trans.Start();
                    foreach (FamilyType familyType in typeSet)
                    {
                        ++num;
                        familyManager.CurrentType = familyType;
                        // A type is deleted only while num is below typeSet.Size. The type left
                        // current after the loop is the one renamed below.
                        if (num < typeSet.Size)
                        {
                            familyManager.DeleteCurrentType();
                        }
                        
                    }
                    // The rename and the deletions share one transaction, so if the rename throws,
                    // the rollback also restores every deleted type.
                    familyManager.RenameCurrentType(familyName);
                    trans.Commit();

                }
                catch (Exception ex)
                {
                    trans.RollBack();
                    flag = false;
                }
            }
            return flag;
        }

        //Family Instance Create
        public FamilyInstance CreateInstance(Document doc, Family family, XYZ location)
        {
            // Places one non-structural instance of the family at location and returns it, or null
            // on failure.
            FamilyInstance fi = null;
            FamilySymbol fs = null;

            try
            {
                // The loop has no match test, so fs ends as the last symbol listed. A family with
                // no types leaves fs null; the fs.IsActive read below then throws into the catch,
                // and the method returns null.
                foreach (ElementId id in family.GetFamilySymbolIds())
                {
                    fs = family.Document.GetElement(id) as FamilySymbol;
                }
            }
            catch
            {
                // Reached when family is null or its symbol ids cannot be read. No transaction has
                // been started yet.
                return null;
            }

            using (Transaction trans = new Transaction(doc, "CreateInstance"))
            {
                // The options are fetched from the transaction and handed to Commit, so the commit
                // runs with forced modal failure handling switched off.
                FailureHandlingOptions failOpt = trans.GetFailureHandlingOptions();
                failOpt.SetForcedModalHandling(false);

                try
                {
                    trans.Start();

                    // A symbol must be active before an instance of it can be placed. Activation
                    // changes the document, so it has to happen after Start.
                    if (!fs.IsActive)
                    {
                        fs.Activate();
                    }

                    // FamilyCreate is the creation object of a family document; ProjectControl
                    // makes the same call through doc.Create.
                    fi = doc.FamilyCreate.NewFamilyInstance(location, fs, Autodesk.Revit.DB.Structure.StructuralType.NonStructural);

                    trans.Commit(failOpt);
                }
                catch
                {
                    trans.RollBack();
                    fi = null;
                }
            }
            return fi;
        }

        /// <summary>
        /// Picks the symbol and places the instance the same way CreateInstance does, but commits
        /// with the transaction's default failure handling.
        /// </summary>
        public FamilyInstance CreateInstanceWithRot(Document doc, Family family, XYZ location, int rot)
        {
            FamilyInstance fi = null;
            FamilySymbol fs = null;

            try
            {
                foreach (ElementId id in family.GetFamilySymbolIds())
                {
                    fs = family.Document.GetElement(id) as FamilySymbol;
                }
            }
            catch
            {
                return null;
            }

            using (Transaction trans = new Transaction(doc, "CreateInstanceWithRot"))
            {
                try
                {
                    trans.Start();

                    if (!fs.IsActive)
                    {
                        fs.Activate();
                    }

                    fi = doc.FamilyCreate.NewFamilyInstance(location, fs, Autodesk.Revit.DB.Structure.StructuralType.NonStructural);

                    trans.Commit();
                }
                catch
                {
                    trans.RollBack();
                    fi = null;
                }
            }
            return fi;
        }

        //Get Family Ref Plane's Location X
        public double GetRefPlanePosition_X(Document doc, FamilyInstance instance, string refName)
        {
            // Returns the X coordinate, in internal units, of the origin of a plane built from the
            // instance's named reference. The SketchPlane is created only to reach that plane. The
            // transaction is never committed, so disposing it in finally rolls the new element
            // back and leaves the document unchanged.
            SketchPlane sp;
            XYZ pt = XYZ.Zero;

            Transaction trans = new Transaction(doc, "GetRafPlaneX");

            try
            {
                trans.Start();
                // If the reference lookup or the plane creation throws, the catch returns 0.0,
                // which looks the same as a real coordinate of zero.
                sp = SketchPlane.Create(doc, instance.GetReferenceByName(refName));
                if(sp != null) { pt = sp.GetPlane().Origin; }
                // Returning from inside try still runs finally, so the transaction is disposed
                // after pt.X has been read.
                return pt.X;
            }
            catch
            {
                trans.RollBack();
                return 0.0;
            }
            finally
            {
                if(trans != null) { trans.Dispose(); }
            }
        }

        //Get Family Ref Plane's Location Y
        public double GetRefPlanePosition_Y(Document doc, FamilyInstance instance, string refName)
        {
            // Works like GetRefPlanePosition_X, but returns the origin's Y.
            SketchPlane sp;
            XYZ pt = XYZ.Zero;

            Transaction trans = new Transaction(doc, "GetRefPlaneY");

            try
            {
                trans.Start();
                sp = SketchPlane.Create(doc, instance.GetReferenceByName(refName));
                if(sp != null) { pt = sp.GetPlane().Origin; }
                return pt.Y;
            }
            catch
            {
                trans.RollBack();
                return 0.0;
            }
            finally
            {
                if(trans != null) { trans.Dispose(); }
            }
        }

        //Get Family Ref Plane's Location Z
        public double GetRefPlanePosition_Z(Document doc, FamilyInstance instance, string refName)
        {
            // Works like GetRefPlanePosition_X, but returns the origin's Z.
            SketchPlane sp;
            XYZ pt = XYZ.Zero;

            Transaction trans = new Transaction(doc, "GetRefPlaneZ");

            try
            {
                trans.Start();
                sp = SketchPlane.Create(doc, instance.GetReferenceByName(refName));
                if(sp != null) { pt = sp.GetPlane().Origin; }
                return pt.Z;
            }
            catch
            {
                trans.RollBack();
                return 0.0;
            }
            finally
            {
                if(trans != null) { trans.Dispose(); }
            }
        }

        //Move Family Instance
        public bool Moveinstance(Document doc, FamilyInstance instance, XYZ location)
        {
            // Moves the instance so that its location point equals location, an absolute position
            // rather than an offset. Only point-based instances have a LocationPoint; for any
            // other instance the cast yields null, the assignment throws, and the method returns
            // false.
            bool flag;
            using (Transaction trans = new Transaction(doc, "MoveInstance"))
            {
                try
                {
                    trans.Start();
                    
                    (instance.Location as LocationPoint).Point = location;

                    trans.Commit();
                    flag = true;
                }
                catch
                {
                    trans.RollBack();
                    flag = false;
                }
            }
            return flag;
        }

        //Change Family Parameter
        public bool ChangeParameter(Document doc, string parameterName, string value)
        {
            // Sets a parameter of the family being edited from a string, parsing the text by
            // storage type and scaling some units first.
            FamilyManager manager = doc.FamilyManager;
            FamilyParameter parameter = null;
            try
            {
                // If the lookup gives null, nothing fails here; the StorageType check inside the
                // transaction then throws, and its catch returns false.
                parameter = manager.get_Parameter(parameterName);
            }
            catch { return false; }

            using(Transaction trans = new Transaction(doc, "ChangeParams"))
            {
                FailureHandlingOptions failOpt = trans.GetFailureHandlingOptions();
                failOpt.SetForcedModalHandling(false);

                try
                {
                    trans.Start();

                    // ElementId and other storage types match no branch, so nothing is set, yet
                    // the commit still happens and the method returns true.
                    if (parameter.StorageType == StorageType.String)
                    {
                        manager.Set(parameter, value);
                    }
                    else if (parameter.StorageType == StorageType.Double)
                    {
                        // Revit keeps lengths in feet, and 304.8 is the number of millimetres in a
                        // foot, so "3048" is stored as 10.0.
                        if (parameter.GetUnitTypeId() == UnitTypeId.Millimeters)
                        {
                            manager.Set(parameter, Double.Parse(value) / 304.8);
                        }else if (parameter.GetUnitTypeId() == UnitTypeId.Kilowatts)
                        {
                            // Kilowatts, watts and volts share the factor 10.76391, and kilowatts
                            // are also multiplied by 1000: "2" is stored as 2 × 10.76391 × 1000 =
                            // 21527.82.
                            manager.Set(parameter, Double.Parse(value) * 10.76391 * 1000);
                        }
                        else if (parameter.GetUnitTypeId() == UnitTypeId.Watts)
                        {
                            manager.Set(parameter, Double.Parse(value) * 10.76391);
                        }
                        else if (parameter.GetUnitTypeId() == UnitTypeId.Volts)
                        {
                            manager.Set(parameter, Double.Parse(value) * 10.76391);
                        }
                        else if (parameter.GetUnitTypeId() == UnitTypeId.CubicMetersPerHour)
                        {
                            // "100" is stored as 100 × 0.00980963 = 0.980963.
                            manager.Set(parameter, Double.Parse(value) * 0.00980963);
                        }
                        else
                        {
                            // Any other unit stores the parsed number unchanged. Double.Parse
                            // follows the current culture, so the decimal separator in value must
                            // match it; a parse failure rolls back and returns false.
                            manager.Set(parameter, Double.Parse(value));
                        }
                    }
                    else if (parameter.StorageType == StorageType.Integer)
                    {
                        // Int32.Parse rejects text such as "2.5", which sends the call to the
                        // catch.
                        manager.Set(parameter, Int32.Parse(value));
                    }

                    // Returning right after Commit leaves the using block, which disposes the
                    // committed transaction.
                    trans.Commit(failOpt);

                    return true;
                }
                catch
                {
                    trans.RollBack();
                    return false;
                }
            }
        }

        /// <summary>
        /// Turns the instance's Location about refaxis. degree reaches Location.Rotate unchanged,
        /// and Rotate reads its angle in radians, so 1.5708 gives about a quarter turn.
        /// </summary>
        public bool RotateInstance(Document doc, FamilyInstance instance, Line refaxis, double degree)
        {
            using (Transaction trans = new Transaction(doc, "Excomm")) {
                try
                {
                    trans.Start();

                    Location location = instance.Location;

                    location.Rotate(refaxis, degree);

                    trans.Commit();

                    return true;

                }
                catch
                {

                    trans.RollBack();
                    return false;
                }
            }
        }
    }
}
