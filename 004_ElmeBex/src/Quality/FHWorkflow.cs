/*
 * Scopes log indentation with using blocks. Each constructor writes an entry through FHLog and
 * raises the depth, and Dispose lowers it again. FHUserWorlflow prefixes the name with "User
 * Action : " and writes no header.
 */
using System;

namespace ElmeBex.Quality
{
    public class FHWorkflow : IDisposable
    {
        public FHWorkflow(string inWorkflowName, bool appendHeader = true)
        {
            FHLog.EnterNewWorflowEntry(inWorkflowName, appendHeader);
        }

        public void Dispose()
        {
            FHLog.LeaveCurrentWorflow();
        }
    }

    public class FHUserWorlflow : IDisposable
    {
        public FHUserWorlflow(string inWorkflowName)
        {
            FHLog.EnterNewWorflowEntry("User Action : " + inWorkflowName, false);
        }

        public void Dispose()
        {
            FHLog.LeaveCurrentWorflow();
        }
    }
}
