using Autodesk.Revit.DB;
using ElmeBex.Datas;
using ElmeBex.Quality;
using System;

namespace RevitUtilities.Transactions
{
    /// <summary>
    /// A Revit transaction for a using block: disposed without Commit, it rolls back, so the
    /// document is left as it was at Start.
    /// </summary>
    public class FHTransaction : IDisposable
    {
        private readonly Transaction mRvtTransaction;
        private readonly bool mLog;

        /// <param name="inLog">when true, Start, Commit and roll back are written to FHLog</param>
        public FHTransaction(Document inRvtDocument, string inName, bool inLog)
        {
            mRvtTransaction = new Transaction(inRvtDocument, inName);
            mLog = inLog;
        }

        public void Start()
        {
            Log("Start transaction");
            FHException.ThrowIfFalse(mRvtTransaction.Start() == TransactionStatus.Started,
                "FHTransaction.Start : cannot start transaction", new FHParameter("Name", mRvtTransaction.Name));
        }

        public void Commit()
        {
            Log("Commit transaction");
            FHException.ThrowIfFalse(mRvtTransaction.Commit() == TransactionStatus.Committed,
                "FHTransaction.Commit : cannot commit transaction", new FHParameter("Name", mRvtTransaction.Name));
        }

        public void Dispose()
        {
            if (mRvtTransaction.GetStatus() == TransactionStatus.Started)
            {
                Log("Roll back transaction");
                mRvtTransaction.RollBack();
            }
            mRvtTransaction.Dispose();
        }

        private void Log(string inMessage)
        {
            if (mLog)
                FHLog.LogMessage(inMessage, new FHParameter("Name", mRvtTransaction.Name));
        }
    }
}
