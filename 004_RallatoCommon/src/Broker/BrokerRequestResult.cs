/*
 * Collects the outcomes of a broker request and reports overall success. Each AddResult call
 * appends one entry. When none were added, Results yields a single entry carrying the
 * constructor's default value, so Success then depends only on that default.
 */
using System.Collections.Generic;

namespace Rallato.Common.Broker
{
    public class BrokerRequestResult : IBrokerRequestResult
    {
        List<ResultData> _results;

        EBrokerRequestResult _defaultValue;

        public BrokerRequestResult(EBrokerRequestResult defaultValue = EBrokerRequestResult.Undefined)
        {
            _results = new List<ResultData>();
            _defaultValue = defaultValue;
        }

        public bool Success
        {
            get
            {
                // True only if every entry is Success or PartialSuccess. For example, entries
                // Success and RequestDenied give false, and an empty result with the Undefined
                // default also gives false.
                foreach (var result in this.Results)
                {
                    if (!result.Success)
                        return false;
                }
                return true;
            }
        }

        public void AddResult(EBrokerRequestResult eResult, object data = null, string AdditionalInfo = null)
        {
            var result = new ResultData(eResult);
            result.AdditionalInfo = AdditionalInfo;
            result.Data = data;
            _results.Add(result);
        }

        public IBrokerRequestResultData[] Results
        {
            get
            {
                if (_results.Count == 0)
                {
                    return new IBrokerRequestResultData[]{ new ResultData(_defaultValue) };
                }
                else
                {
                    // Returns a new array on each call, so callers changing it do not touch the
                    // stored list.
                    var results = _results.ToArray();
                    return results;
                }
            }

        }
    }

    class ResultData : IBrokerRequestResultData
    {
        public ResultData(EBrokerRequestResult defaultValue)
        {
            this.Result = defaultValue;
        }

        #region IBrokerRequestResultData Members

        public bool Success
        {
            get
            {
                return (Result == EBrokerRequestResult.Success || Result == EBrokerRequestResult.PartialSuccess);
            }
        }

        public EBrokerRequestResult Result { get; set; }

        public string AdditionalInfo { get; set; }

        public  object Data { get; set; }

        #endregion
    }
}
