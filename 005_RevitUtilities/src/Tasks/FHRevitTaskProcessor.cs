using Autodesk.Revit.UI;
using ElmeBex.Datas;
using ElmeBex.Quality;
using System;
using System.Collections.Generic;

namespace RevitUtilities.Tasks
{
    /// <summary>
    /// Queue of tasks run on Idling. Each queued task runs once, in the order added.
    /// </summary>
    public class FHRevitTaskProcessor
    {
        private readonly Queue<FHTask> mTasks = new Queue<FHTask>();

        public void AddTask(FHTask inTask)
        {
            mTasks.Enqueue(inTask);
        }

        /// <summary>
        /// Runs the tasks queued so far; those a task adds wait for the next call. Nothing else
        /// catches inside Idling, so a task that throws is logged and the next one still runs.
        /// </summary>
        public void Process(UIApplication inRvtUIApplication)
        {
            List<FHTask> tasks = new List<FHTask>(mTasks);
            mTasks.Clear();

            foreach (FHTask task in tasks)
            {
                using (new FHWorkflow("FHRevitTaskProcessor.Process : " + task.Name(), true))
                {
                    try
                    {
                        task.Execute(inRvtUIApplication);
                    }
                    catch (Exception ex)
                    {
                        FHLog.LogError("Task failed", new FHParameter("Task Id", task.Id()));
                        FHLog.LogException(ex);
                    }
                }
            }
        }
    }
}
