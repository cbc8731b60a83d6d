using TrackDBAccess.Models;
using TrackDBAccess.Interfaces;
using Rallato.Persist.Common;
using Rallato.Common.Helpers;
using System.Text.RegularExpressions;
using System.Text;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TrackDBAccess.UseCase
{
    /// <summary>
    /// Loads the access log, keeps statements naming a database keyword, counts uses per user, use
    /// mode and keyword, and sends each count as an event.
    /// </summary>
    public class TrackDBAccessParseUseCase
    {
        private readonly IConnection     connection;
        private readonly IFaircomDbUseFileDao fileDao;
        private readonly IFaircomKeywordDao   keywordDao;
        private readonly ITrackerDao         pendoDoa;
        private readonly IUserIdFromGeneratedUserHelper userIdHelper;
        private readonly ISerialNumberHelper serialHelper;

        public TrackDBAccessParseUseCase(IConnection             connection,
                                         IFaircomDbUseFileDao    fileDao,
                                         IFaircomKeywordDao      keywordDao,
                                         ITrackerDao             trackerDao,
                                         IUserIdFromGeneratedUserHelper userIdHelper,
                                         ISerialNumberHelper     serialHasherHelper)
        {
            this.connection = connection;
            this.fileDao = fileDao;
            this.keywordDao = keywordDao;
            this.pendoDoa = trackerDao;
            this.userIdHelper = userIdHelper;
            this.serialHelper = serialHasherHelper;
        }

        public void PurgeFile(string filename)
        {
            fileDao.PurgeFaircomFile(filename);
        }

        /// <summary>
        /// Throws on a null or empty name; the controller still tries to purge afterwards.
        /// </summary>
        public void ParseFaircomFile(string filename)
        {
            if (string.IsNullOrEmpty(filename))
            {
                throw new ArgumentException("Filename cannot be null or empty");
            }

            var faircomFileData = fileDao.LoadFaircomFile(filename);
            var keywords        = keywordDao.LoadKeyWords(connection);

            // find keywords in Faircom data
            var submissions = GetDORVEFENUseData(faircomFileData, keywords);

            /*
             * EVENT SUBMITTED AS:: foreach submission
             *      Event name  = use mode (first word of the statement)
             *      Custom data = "UserId,S/N,keyword,count"
             */

            StringBuilder eventString = new StringBuilder(500);
            foreach (var submission in submissions)
            {
                eventString.Clear();
                // User is cut to 30 characters and keyword to 80, use mode to 15, so custom data
                // stays short; e.g. "ADMIN,EVALUATION,.ORDERS,3".
                eventString.Append(submission.User.Substring(0, Math.Min(30, submission.User.Length)) + "," + serialHelper.GetSerialNumber());
                eventString.Append($",{submission.Keyword.Substring(0, Math.Min(submission.Keyword.Length,80))},{submission.Count}");
                pendoDoa.TrackEvent(submission.UseMode.Substring(0, Math.Min(submission.UseMode.Length, 15)), eventString.ToString());
            }

            // Stops the tracker, which waits for queued sends before the process can delete the
            // file and exit.
            pendoDoa.Flush();          
        }

        private List<FaircomSubmissionData> GetDORVEFENUseData(string            faircomFileData,
                                                          List<string>       keywords)
        {
            // deserialize and clean data
            var faircomLog = JsonHelper.FromString<FaircomLogData>(faircomFileData);
            // Statements are uppercased by the model setter before prepping, so keyword matching
            // is case-insensitive against the uppercased keyword list.
            faircomLog.Items.ForEach(x => x.Statement = PrepStatement(x.Statement));

            // remove items that don't have keywords in them
            var removedExcludedData = RemoveModelsThatDoNotContainAKeyword(keywords, faircomLog.Items);

            // aggregate data by count and return
            return AggregateIntoFaircomSubmissionString(removedExcludedData, keywords);
        }

        /// <summary>
        /// Replaces each raw user name with its mapped user id, or "Unregistered" plus the name
        /// when no mapping exists.
        /// </summary>
        private List<FaircomSubmissionData> AggregateIntoFaircomSubmissionString(List<FaircomLogElement> modeledList, List<string> keywords)
        {
            var returnValue             = new List<FaircomSubmissionData>();
            var submissionList          = ConvertModeledListToAggregatedList(modeledList, keywords);
            var userIdLookup            = userIdHelper.GetUserIdLookupDictionary(connection);

            foreach (var submission in submissionList)
            {
                // Trimmed because lookup keys come from TRIM(UCASE(...)); the model already
                // uppercases the user.
                var userId = GetUserId(userIdLookup, submission.User.Trim());

                submission.User = userId;
                returnValue.Add(submission);
            }

            return returnValue;
        }

        private string GetUserId(Dictionary<string, string> userIdLookup, string user)
        {
            var returnValue = "Unregistered";

            if (userIdLookup != null && userIdLookup.ContainsKey(user))
            {
                returnValue = userIdLookup[user];
            }
            else
                returnValue += user;

            return returnValue;
        }

        /// <summary>
        /// One entry per distinct user, use mode and keyword; a statement naming the same keyword
        /// twice counts once, since Intersect drops duplicates.
        /// </summary>
        private List<FaircomSubmissionData> ConvertModeledListToAggregatedList(List<FaircomLogElement> modeledList, List<string> keywords)
        {
            var returnValue = new List<FaircomSubmissionData>();

            // Identify unique users and operate on their usage
            var userGroup = modeledList.Select(m => m.User).Distinct().ToList();
            foreach (var user in userGroup)
            {
                var useList = modeledList.Where(x => x.User == user).ToList();
                var keyUseList  = new List<Tuple<string,string>>();
                foreach (var use in useList)
                {
                    // break use into it's constituent words. Then,
                    // check the keywords against the words.
                    var wordUsedInList = GetStatementWords(use.Statement);
                    // Exact word match here, after the looser Contains filter; keywords start with
                    // "." so they only match words split off by PrepStatement.
                    var matches        = keywords.Intersect(wordUsedInList).ToList();

                    // wordUsedInList[0] <-- this is the first word in the statement: either SELECT INSERT or DELETE etc. Its the usage of the keyword
                    matches.ForEach(x => keyUseList.Add(new Tuple<string, string>(wordUsedInList[0], x)));
                }

                // aggregate username + keyword + use mode to get 
                var aggregatedResults = keyUseList.GroupBy(x => new { x.Item1, x.Item2 }).ToList();
                foreach (var grouping in aggregatedResults)
                {
                    var faircomSubmissionItem = new FaircomSubmissionData()
                    {
                        Keyword = grouping.First().Item2,
                        User    = user,
                        UseMode = grouping.First().Item1,
                        Count   = grouping.Count()
                    };

                    returnValue.Add(faircomSubmissionItem);
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Example: "select * from admin.orders(x)" becomes "select * from admin .orders (x)",
        /// making ".orders" a separate word.
        /// </summary>
        public string PrepStatement(string statement)
        {
            // Some of the statements were seen to have new lines, which means that the words may be
            // part of a joined line and unidentifiable by split operations.
            // Add some spaces to elements so adjacent keywords that are not separating by spaces are now spaced and can then be parsed.
            // This operation is performed on tokens that are not likely to be part of a keyword or defing mofifying characters to them.
            // Note that the '!', '<', and '>' characters can be used in keywords but they are so rare in the data that we will leave it as is
            // for optimization.
            string returnValue =  statement.Replace(".", " .")
                               .Replace("(", " (")
                               .Replace('\n', ' ')
                               .Replace('\r', ' ')
                               .Replace('{', ' ')
                               .Replace('}', ' ')
                               .Trim();

            // Collapses the runs of spaces the replacements leave, so splitting on a single space
            // yields no empty words.
            returnValue = Regex.Replace(returnValue, @"\s+", " ");
            
            return returnValue;
        }

        private List<string> GetStatementWords(string statement)
        {
            List<string> returnValue = statement.Split(' ').ToList();
            return returnValue;
        }

        /// <summary>
        /// A null item list yields an empty list, so an empty log sends no events.
        /// </summary>
        private static List<FaircomLogElement> RemoveModelsThatDoNotContainAKeyword(List<string> keywords, List<FaircomLogElement> modeledList)
        {
            var returnValue = modeledList?.Where(model => keywords.Any(keyword => model.Statement.Contains(keyword)))?.ToList() ?? null;

            returnValue = returnValue ?? new List<FaircomLogElement>();

            return returnValue;
        }
    }
}
