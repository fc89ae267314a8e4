using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using System;

namespace RevitUtilities.Parameters
{
    /// <summary>
    /// While it lives, the Revit application reads the given shared-parameter file; Dispose gives
    /// the application back the file it read before.
    /// </summary>
    public class FHRevitSharedParameterAccessor : IDisposable
    {
        private readonly Application mRvtApplication;
        private readonly string mPreviousSharedParameterFilePath;
        private readonly DefinitionFile mRvtDefinitionFile;
        private bool mDisposed;

        public FHRevitSharedParameterAccessor(Application inRvtApplication, string inSharedParameterFilePath)
        {
            mRvtApplication = inRvtApplication;
            mPreviousSharedParameterFilePath = inRvtApplication.SharedParametersFilename;
            inRvtApplication.SharedParametersFilename = inSharedParameterFilePath;
            // Null when the file does not exist: then no definition is found.
            mRvtDefinitionFile = inRvtApplication.OpenSharedParameterFile();
        }

        /// <summary>The definition with this GUID in any group of the file, or null.</summary>
        public ExternalDefinition FindDefinition(Guid inGuid)
        {
            if (mRvtDefinitionFile == null)
                return null;

            foreach (DefinitionGroup group in mRvtDefinitionFile.Groups)
                foreach (Definition definition in group.Definitions)
                    if (definition is ExternalDefinition external && external.GUID == inGuid)
                        return external;

            return null;
        }

        public void Dispose()
        {
            if (mDisposed)
                return;
            mRvtApplication.SharedParametersFilename = mPreviousSharedParameterFilePath;
            mDisposed = true;
        }
    }
}
