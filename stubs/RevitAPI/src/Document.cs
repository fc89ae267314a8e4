// Stand-in for the Revit API's document model (Autodesk.Revit.DB: Document, Settings, Categories,
// FilteredElementCollector, Transaction). Revit is a CAD host that is not rebuilt here; a document
// is held in memory, loaded from the stand-in's own file format (see DocumentFile.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.Exceptions;

namespace Autodesk.Revit.DB
{
    public class Document
    {
        internal SortedDictionary<int, Element> mElements = new SortedDictionary<int, Element>();
        internal int mNextId = 1;
        internal Transaction mOpenTransaction;
        private bool mClosed;

        internal Document(ApplicationServices.Application application)
        {
            Application = application;
            Settings = new Settings();
            ParameterBindings = new BindingMap(this);
        }

        public ApplicationServices.Application Application { get; }
        public bool IsFamilyDocument { get; internal set; }
        public Settings Settings { get; }
        public BindingMap ParameterBindings { get; }
        internal Units mUnits = new Units();
        public Units GetUnits() => mUnits;

        /// <summary>
        /// A null id gives null in this stub, while Revit's GetElement throws ArgumentNullException
        /// for a null argument.
        /// </summary>
        public Element GetElement(ElementId id)
            => id != null && mElements.TryGetValue(id.IntegerValue, out Element e) ? e : null;

        /// <summary>Nothing is written back to the file: only closing without saving is supported.</summary>
        public bool Close(bool saveModified)
        {
            if (saveModified) throw new NotSupportedException("The Revit stand-in does not save documents.");
            if (mOpenTransaction != null) throw new InvalidOperationException("A transaction is still open in the document.");
            mClosed = true;
            return true;
        }

        internal IEnumerable<Element> Elements => mElements.Values;

        internal void CheckModifiable()
        {
            if (mOpenTransaction == null) throw new ModificationOutsideTransactionException();
        }

        internal void CheckOpen()
        {
            if (mClosed) throw new InvalidOperationException("The document is closed.");
        }

        internal T Add<T>(T element) where T : Element
        {
            element.Id = new ElementId(mNextId++);
            element.Document = this;
            mElements[element.Id.IntegerValue] = element;
            return element;
        }

        /// <summary>An element of the same class and category as the given one, with that name.</summary>
        internal Element FindSameKind(Element like, string name)
            => Elements.FirstOrDefault(e => e.GetType() == like.GetType() && e.Name == name
                && (e.Category == null ? like.Category == null : like.Category != null && e.Category.Id.Equals(like.Category.Id)));

        internal class Snapshot
        {
            public List<Element> Elements;
            public int NextId;
            public List<KeyValuePair<Definition, ElementBinding>> Bindings;
        }

        internal Snapshot TakeSnapshot() => new Snapshot
        {
            Elements = Elements.Select(e => e.CloneFor(this)).ToList(),
            NextId = mNextId,
            Bindings = ParameterBindings.mEntries.ToList()
        };

        /// <summary>Elements created since the snapshot go; the others get their state back in place.</summary>
        internal void Restore(Snapshot snapshot)
        {
            var elements = new SortedDictionary<int, Element>();
            foreach (Element saved in snapshot.Elements)
            {
                if (mElements.TryGetValue(saved.Id.IntegerValue, out Element live)) live.RestoreFrom(saved);
                elements[saved.Id.IntegerValue] = live ?? saved;
            }
            mElements = elements;
            mNextId = snapshot.NextId;
            ParameterBindings.mEntries = snapshot.Bindings;
        }
    }

    public class Settings
    {
        internal Settings() { }
        public Categories Categories { get; } = new Categories();
    }

    public class Categories
    {
        private readonly Dictionary<BuiltInCategory, Category> mCategories = new Dictionary<BuiltInCategory, Category>();
        internal Categories() { }

        /// <summary>The document's category object for a built-in category; null for an unknown value.</summary>
        public Category get_Item(BuiltInCategory category)
        {
            if (!Enum.IsDefined(typeof(BuiltInCategory), category) || category == BuiltInCategory.INVALID) return null;
            if (!mCategories.TryGetValue(category, out Category c)) mCategories[category] = c = new Category(category);
            return c;
        }
    }

    /// <summary>The document's elements (by ascending id) that pass every filter added.</summary>
    public class FilteredElementCollector : IEnumerable<Element>
    {
        private readonly Document mDocument;
        private readonly List<Func<Element, bool>> mFilters = new List<Func<Element, bool>>();

        public FilteredElementCollector(Document document) { mDocument = document; }

        public FilteredElementCollector OfCategory(BuiltInCategory category)
        {
            mFilters.Add(e => e.Category != null && e.Category.Id.IntegerValue == (int)category);
            return this;
        }

        public FilteredElementCollector OfClass(Type type)
        {
            mFilters.Add(type.IsInstanceOfType);
            return this;
        }

        /// <summary>
        /// Iterating with no filter added yields every element of the document in this stub, unlike
        /// Revit, which throws InvalidOperationException when an unfiltered collector is
        /// enumerated.
        /// </summary>
        public IEnumerator<Element> GetEnumerator() => mDocument.Elements.Where(e => mFilters.All(f => f(e))).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public enum TransactionStatus { Uninitialized, Started, Committed, RolledBack }

    /// <summary>
    /// Start snapshots the document; RollBack (or Dispose while started) puts the snapshot back.
    /// One transaction at a time per document, and changes need one open.
    /// </summary>
    public class Transaction : IDisposable
    {
        private readonly Document mDocument;
        private Document.Snapshot mSnapshot;
        private TransactionStatus mStatus = TransactionStatus.Uninitialized;

        public Transaction(Document document, string name) { mDocument = document; Name = name; }

        public string Name { get; }
        public TransactionStatus GetStatus() => mStatus;

        public TransactionStatus Start()
        {
            mDocument.CheckOpen();
            if (mStatus != TransactionStatus.Uninitialized) throw new InvalidOperationException("The transaction has already been started.");
            if (mDocument.mOpenTransaction != null) throw new InvalidOperationException("Another transaction is open in the document.");
            mSnapshot = mDocument.TakeSnapshot();
            mDocument.mOpenTransaction = this;
            return mStatus = TransactionStatus.Started;
        }

        public TransactionStatus Commit() => End(TransactionStatus.Committed);

        public TransactionStatus RollBack()
        {
            if (mStatus == TransactionStatus.Started) mDocument.Restore(mSnapshot);
            return End(TransactionStatus.RolledBack);
        }

        private TransactionStatus End(TransactionStatus status)
        {
            if (mStatus != TransactionStatus.Started) throw new InvalidOperationException("The transaction has not been started.");
            mDocument.mOpenTransaction = null;
            mSnapshot = null;
            return mStatus = status;
        }

        public void Dispose()
        {
            if (mStatus == TransactionStatus.Started) RollBack();
        }
    }
}
