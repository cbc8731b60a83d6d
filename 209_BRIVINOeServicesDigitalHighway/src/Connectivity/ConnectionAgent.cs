using System;
using System.Collections.Generic;
using System.Linq;
using BRIVINO.eServices.DigitalHighway;
using BRIVINO.eServices.DigitalHighway.Interfaces;
using BRIVINO.eServices.DigitalHighway.Logging;
using BRIVINO.Common;

namespace BRIVINO.eServices.DigitalHighway.Connectivity
{
  public class ConnectionAgent : IConnectionAgent
  {

    #region Events
    public event EventHandler FindBetterParent;
    public event EventHandler<EventArgs<ConnectionAgentState>> ConnectionAgentStateChanged;
    public event EventHandler<EventArgs<string>> ConnectToBetterParent;
    #endregion    

    #region Properties
    /// <summary>
    /// Gets ConnectionEvaluatortype
    /// </summary>
    public Type ConnectionEvaluatorType { get; private set; }

    public Type ResponseEvaluatorType { get; private set; }

    public Type KnowledgeBaseEntryType { get; private set; }

    public Dictionary<string, IConnectionEvaluator> ConnectionEvaluators { get; private set; }

    public string CurrentConnectionBrokerURL { get; private set; }

    private ConnectionAgentState currentState;
    public ConnectionAgentState CurrentState
    {
      get
      {
        return currentState;
      }
      private set
      {
        currentState = value;
        FireConnectionAgentStateChanged(value);
      }
    }
    #endregion    

    long MAX_TIMEOUT = 45000;

    System.Timers.Timer findParentTimer;
    #region Constructor

    public ConnectionAgent(Type connectionEvaluatorType, Type responseEvaluatorType, Type knowledgeBaseEntryType)
    {
      this.ConnectionEvaluators = new Dictionary<string, IConnectionEvaluator>();
      this.ConnectionEvaluatorType = connectionEvaluatorType;
      this.ResponseEvaluatorType = responseEvaluatorType;
      this.KnowledgeBaseEntryType = knowledgeBaseEntryType;
      this.CurrentState = ConnectionAgentState.Evaluate;

      findParentTimer = new System.Timers.Timer(this.MAX_TIMEOUT);
      findParentTimer.Elapsed += new System.Timers.ElapsedEventHandler(findParentTimer_Elapsed);
      findParentTimer.AutoReset = false;
    }
    #endregion    

    #region Methods

    public void SetResponseTime(string brokerURL, string commandType, long responseTimeMilliseconds)
    {
      if (this.ConnectionEvaluatorType.FindInterfaces((o, c) => o.Equals(c), typeof(IConnectionEvaluator)).Count() == 0)
        throw new ArgumentException(string.Format("The type {0} does not support the {1} interface.", this.ConnectionEvaluatorType.ToString(), typeof(IConnectionEvaluator).ToString()));

      if (!this.ConnectionEvaluators.ContainsKey(brokerURL))
      {
        this.ConnectionEvaluators[brokerURL] = (IConnectionEvaluator)Activator.CreateInstance(this.ConnectionEvaluatorType, this.ResponseEvaluatorType, this.KnowledgeBaseEntryType);
        this.ConnectionEvaluators[brokerURL].Initialize();
      }

      this.ConnectionEvaluators[brokerURL].SetResponseTime(commandType, responseTimeMilliseconds);
      if (this.CurrentState != ConnectionAgentState.Find)
      {
        if ((this.CurrentConnectionBrokerURL == brokerURL || string.IsNullOrEmpty(this.CurrentConnectionBrokerURL)) && this.ConnectionEvaluators[brokerURL].IsLatencyFound())
        {
          OnFindBetterParent();
        }
      }
    }

    public void NewConnectionEstablished(string brokerURL)
    {
      Logger.Info("A connection has been established with: " + brokerURL);
      this.CurrentConnectionBrokerURL = brokerURL;
      this.CurrentState = ConnectionAgentState.Evaluate;
    }

    public void CompareConnections()
    {
      if (this.CurrentState == ConnectionAgentState.Find)
      {
        string bestEvaluatorUrl = this.ConnectionEvaluators.OrderBy(evaluator => ((IConnectionEvaluator)(evaluator.Value)).AverageHeartBeatMilliseconds ?? Int64.MaxValue).First().Key;

        if (this.CurrentConnectionBrokerURL != bestEvaluatorUrl || string.IsNullOrEmpty(this.CurrentConnectionBrokerURL))
        {
          Logger.Info("A faster responding server has been found: " + bestEvaluatorUrl);
          OnConnectToBetterParent(bestEvaluatorUrl);
        }
        else
        {
          Logger.Info("The current server has been determined to be the fastest: " + this.CurrentConnectionBrokerURL);
          this.CurrentState = ConnectionAgentState.Evaluate;
        }
      }
    }
    #endregion

    #region Private Methods
    private void OnConnectToBetterParent(string brokerURL)
    {
      if (this.ConnectToBetterParent != null)
      {
        this.CurrentState = ConnectionAgentState.Connect;
        this.ConnectToBetterParent(this, new EventArgs<string>(brokerURL));
      }
    }
    private void OnFindBetterParent()
    {
      if (this.FindBetterParent != null)
      {
        this.CurrentState = ConnectionAgentState.Find;
        this.FindBetterParent(this, new System.EventArgs());
        findParentTimer.Start();
      }
    }

    private void FireConnectionAgentStateChanged(ConnectionAgentState connectionAgentState)
    {
      if (this.ConnectionAgentStateChanged != null)
        this.ConnectionAgentStateChanged(this, new EventArgs<ConnectionAgentState>(connectionAgentState));
    }
    #endregion Private Methods


    #region timer
    private void findParentTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
    {
      CompareConnections();
      findParentTimer.Stop();
    }
    #endregion
  }
}
