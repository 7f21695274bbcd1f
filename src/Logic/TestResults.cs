using BraroNex.Helpers;
using BraroNex.View;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BraroNex.Logic
{
    //container for resulting test data
    public class TestResults : NotificationObject
    {
        //overall test result
        private ResultType type;
        public ResultType Type { get => type; private set { type = value; RaisePropertyChanged(); } }
        public List<ResultDetail> Details { get; private set; }

        //dictionary to track results by file
        private Dictionary<string, FileResult> _fileResultDictionary;

        //final results - tracks overall results and results by file + some condensed fields you probably won't need
        private List<FileResult> _fileResults;
        public List<FileResult> FileResults { get => _fileResults; set { _fileResults = value; RaisePropertyChanged(); } }
        private List<DisplayResult> _displayedResults;
        public List<DisplayResult> DisplayedResults { get => _displayedResults; set { _displayedResults = value; RaisePropertyChanged(); } }

        //starts empty so the object can be reused if desired
        public TestResults()
        {
            Details = new List<ResultDetail>();
            _fileResultDictionary = new Dictionary<string, FileResult>();
            // Empty, not null, so an export before any run lists no details instead of crashing.
            FileResults = new List<FileResult>();
            // NotRun until StartRunning, so the view can tell an idle result from an empty one.
            Type = ResultType.NotRun;
        }




        /// <summary>
        /// Used internally to add a result of some type for a particular file.
        /// </summary>
        /// <param name="filepath">The file path that the result corresponds to.</param>
        /// <param name="type">The result type.</param>
        /// <param name="message">(Optional) A message associated with the result.</param>
        public void AddResultDetail(string filepath, ResultType type, string message = null)
        {
            // Results are keyed by file name, not full path, so same-named files in different
            // folders share one entry.
            var filename = FilenameParser.GetFileName(filepath);
            if (!_fileResultDictionary.ContainsKey(filename))
            {
                _fileResultDictionary.Add(filename, new FileResult()
                {
                    Filename = filename,
                    Details = new List<ResultDetail>(),
                    Result = ResultType.NotRun
                });
            }

            // Keeps at most 10 details per file, so per-row tests can't flood the display. A later
            // one is kept only when no detail of its type is there yet, so it still counts in the
            // file's result.
            if(_fileResultDictionary[filename].Details.Count < 10 || !_fileResultDictionary[filename].Details.Any(d => d.Result == type))
            {
                _fileResultDictionary[filename].Details.Add(new ResultDetail()
                {
                    Result = type,
                    Message = message
                });
            }                                                                        
        }

        /// <summary>
        /// Used internally to add a passed result for a file if no errors were seen
        /// </summary>
        /// <param name="filepath"></param>
        public void PassIfEmpty(string filepath)
        {
            var filename = FilenameParser.GetFileName(filepath);
            // Passes only when the file has no entry yet, meaning any earlier detail of any type
            // stops it.
            if (!_fileResultDictionary.ContainsKey(filename))
            {
                AddResultDetail(filepath, ResultType.Passed);
            }
        }

        /// <summary>
        /// Used internally to add a generic error to the result when something unexpected goes wrong during a test (that isn't the test itself failing).
        /// </summary>
        /// <param name="testName"></param>
        /// <param name="filepath"></param>
        /// <param name="ex"></param>
        /// <param name="rowNumber"></param>
        public void AddError(string testName, string filepath, Exception ex, int rowNumber)
        {
            // The user sees a short message, and the exception goes to the log with test, file and
            // row.
            AddResultDetail(filepath, ResultType.Error, $"Row {rowNumber}: An unexpected error was encountered. " +
            $"Please check the log file for more details.");
            ErrorLogger.LogMessage($"Error encountered when running:\r\ntest: {testName}\r\nfile: {filepath}\r\nrow: {rowNumber}", ex);
        }

        //starts sync operations
        public void StartRunning()
        {
            Type = ResultType.Running;            
        }

        //transforms values into user-friendly values
        public void FinishRunning()
        {
            var allResults = _fileResultDictionary.Values.ToList();
            var displayedResults = new List<DisplayResult>();

            //for each file filters out skipped results
            foreach(var singleFileResult in allResults)
            {
                // The overall file result uses every detail, including skipped ones, which are
                // only left out of the displayed list below.
                singleFileResult.Result = DetermineFinalResult(singleFileResult.Details.Cast<IResultable>().ToList());
                foreach(var result in singleFileResult.Details)
                {
                    if (result.Result != ResultType.Skipped)
                    {
                        displayedResults.Add(new DisplayResult()
                        {
                            Result = result.Result,
                            Filename = singleFileResult.Filename,
                            Message = result.Message
                        });
                    }
                }                                          
            }
            DisplayedResults = displayedResults;            

            FileResults = allResults;            
            // The run's overall result is derived from the per-file results just computed, so this
            // must follow the loop.
            Type = DetermineFinalResult(allResults.Cast<IResultable>().ToList());
        }

        //used internally to determine the overall outcome of a file, with those file results being the overall outcome of the entire set
        private static ResultType DetermineFinalResult(List<IResultable> input)
        {
            // Running is returned only for an empty input, since no detail may carry it.
            var currentResult = ResultType.Running;
            // A true entry means a result of that type can no longer replace the current one.
            // Precedence is Error > Failed > Warning > Passed > Skipped/Info.
            var shouldOverride = new Dictionary<ResultType, bool>
            {
                {ResultType.Failed, false },
                {ResultType.Passed, false },
                {ResultType.Running, false },
                {ResultType.Skipped, false },
                {ResultType.Warning, false },
                {ResultType.Info, false },
                {ResultType.Error, false }
            };
            foreach(var result in input)
            {
                // Example: Passed, Failed, Warning gives Failed, because Failed locked out both
                // Passed and Warning.
                if (shouldOverride[result.Result])
                    continue;
                currentResult = result.Result;
                switch (result.Result)
                {//protects against overriding more important result types
                    case ResultType.Passed:
                        shouldOverride[ResultType.Skipped] = true;
                        shouldOverride[ResultType.Info] = true;
                        break;
                    case ResultType.Warning:
                        shouldOverride[ResultType.Passed] = true;
                        shouldOverride[ResultType.Skipped] = true;
                        shouldOverride[ResultType.Info] = true;
                        break;
                    case ResultType.Failed:
                        shouldOverride[ResultType.Passed] = true;
                        shouldOverride[ResultType.Warning] = true;
                        shouldOverride[ResultType.Skipped] = true;
                        shouldOverride[ResultType.Info] = true;
                        break;
                    case ResultType.Skipped:
                    // Neither locks anything, so any later result, even another Skipped, replaces
                    // them.
                    case ResultType.Info:
                        break;
                    case ResultType.Error:
                        shouldOverride[ResultType.Passed] = true;
                        shouldOverride[ResultType.Warning] = true;
                        shouldOverride[ResultType.Skipped] = true;
                        shouldOverride[ResultType.Info] = true;
                        // Once an Error is seen, only another Error can replace it.
                        shouldOverride[ResultType.Failed] = true;
                        break;
                    case ResultType.Running:
                        throw new InvalidOperationException("No test detail should return the Running category.");
                }
            }
            return currentResult;
        }        
    }

    //represents a result for a file - list corresponds to the various test details
    public class FileResult : IResultable
    {
        public string Filename { get; set; }
        public ResultType Result { get; set; }
        public List<ResultDetail> Details { get; set; }
    }

    //an individual result of a particular test
    public class ResultDetail : IResultable
    {
        public ResultType Result { get; set; }
        public string Message { get; set; }
    }

    //result to be used for display
    public class DisplayResult
    {
        public string Filename { get; set; }
        public ResultType Result { get; set; }
        public string Message { get; set; }
    }
}
