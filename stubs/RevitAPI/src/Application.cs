// Stand-in for the Revit API's application objects (Autodesk.Revit.ApplicationServices:
// Application, ControlledApplication, LanguageType; Autodesk.Revit.Creation.Application). Revit is
// a CAD host that is not rebuilt here; a host program creates the Application itself.
using System.IO;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.ApplicationServices
{
    public enum LanguageType { English_USA, German, Spanish, French, Italian, English_GB }

    public class Application
    {
        /// <summary>Stand-in only: the host creates the session's application in the given UI language.</summary>
        public Application(LanguageType language = LanguageType.English_USA) { Language = language; }

        public LanguageType Language { get; }
        public Creation.Application Create { get; } = new Creation.Application();

        /// <summary>Path of the shared-parameter file that OpenSharedParameterFile reads.</summary>
        public string SharedParametersFilename { get; set; } = "";

        /// <summary>Null when no file is set or the file does not exist.</summary>
        public DefinitionFile OpenSharedParameterFile()
            => string.IsNullOrEmpty(SharedParametersFilename) || !File.Exists(SharedParametersFilename)
                ? null : new DefinitionFile(SharedParametersFilename);

        /// <summary>Loads a document written in the stand-in's file format (see DocumentFile.cs).</summary>
        public Document OpenDocumentFile(string modelPath)
        {
            if (!File.Exists(modelPath)) throw new FileNotFoundException("The document file does not exist.", modelPath);
            var document = new Document(this);
            DocumentFile.Load(document, modelPath);
            return document;
        }
    }

    public class ControlledApplication
    {
        private readonly Application mApplication;
        internal ControlledApplication(Application application) { mApplication = application; }
        public LanguageType Language => mApplication.Language;
    }
}

namespace Autodesk.Revit.Creation
{
    /// <summary>Factory for the objects that are not elements.</summary>
    public class Application
    {
        internal Application() { }
        public CategorySet NewCategorySet() => new CategorySet();
        public TypeBinding NewTypeBinding(CategorySet categorySet) => new TypeBinding(categorySet);
    }
}
