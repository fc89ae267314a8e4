/*
 * Defines an exception that carries its own message and a list of named parameters, plus guard
 * helpers that throw it. FHLog.LogException reads FHMessage and Parameters to write these details
 * to the log.
 */
using ElmeBex.Datas;
using System;
using System.Collections.Generic;

namespace ElmeBex.Quality
{
    public class FHException : Exception
    {
        /// <summary>
        /// Message to display when no message is present
        /// </summary>
        private const String sDefaultExceptionMessage = "Unknown FH Exception"; 

        public static void ThrowIfNull(Object inObject, String inMessage, params FHParameter[] inParameters)
        {
            if(inObject == null)
            {
                throw new FHException(inMessage, inParameters);
            }
        }

        public static void ThrowIfFalse(bool v, String inMessage, params FHParameter[] inParameters)
        {
            if (!v)
            {
                throw new FHException(inMessage, inParameters);
            }
        }

        public FHException( String inMessage, params FHParameter[] inParameters)
        {
            // The text is kept only in FHMessage. The base constructor receives no message, so
            // Exception.Message stays the framework default.
            FHMessage = inMessage;

            Parameters = new List<FHParameter>();
            // The parameters are copied into a new list, so later changes to the caller's array do
            // not affect the exception.
            foreach (FHParameter p in inParameters)
            {
                Parameters.Add(p);
            }
        }

        public List<FHParameter> Parameters
        {
            get;
            private set;
        }

        public String FHMessage
        {
            get;
            private set;
        }
    }
}
