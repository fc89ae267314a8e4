/*
 * Ordered list of FHParameter values that allows duplicate names; parameters can be added, looked
 * up by name or index, copied and enumerated.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace ElmeBex.Datas
{
    public class FHParametersSet : IEnumerable
    {
        public FHParametersSet()
        {
            mParameters = new List<FHParameter>();
        }

        public FHParametersSet(params FHParameter[] inParameters)
        {
            mParameters = inParameters.ToList();
        }

        /// <summary>
        /// Copies the list but shares the FHParameter objects, which outside code cannot change
        /// because their setters are private.
        /// </summary>
        public FHParametersSet(FHParametersSet other)
        {
            mParameters = new List<FHParameter>();
            mParameters.AddRange(other.mParameters);
        }

        /// <summary>
        /// An index out of range throws from the List indexer.
        /// </summary>
        public FHParameter this[int i]
        {
            get
            {
                return mParameters[i];
            }
        }

        /// <summary>
        /// Returns the value of the first parameter whose name matches exactly, case-sensitively,
        /// or null when none matches; a later duplicate is never reached.
        /// </summary>
        public string FindParameter(string inParameterName)
        {
            var x = mParameters.Find(t => t.Name == inParameterName);
            if (x != null)
                return x.Value;
            return null;
        }

        public int Count
        {
            get { return mParameters.Count; }
        }

        public FHParameter[] ToArray()
        {
            return mParameters.ToArray();
        }

        public void Add(FHParameter inParameter)
        {
            mParameters.Add(inParameter);
        }

        public void Add(FHParametersSet inParameters)
        {
            mParameters.AddRange(inParameters.mParameters);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable)mParameters).GetEnumerator();
        }

        public List<FHParameter> mParameters;
    }
}
