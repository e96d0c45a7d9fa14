/*
 * Opens the archive in process and hosts a local session on it. The store recovery runs on a
 * worker thread while the calling thread polls the session's terminal and copies each message to
 * the dialog. The terminal is created before the worker starts and is closed in finally, however
 * the recovery ends. An exception inside the recovery is caught on the worker and becomes
 * ErrorLevel.Failed, and Finished is raised after the host has been disposed.
 */
using System;
using System.Text;
using System.Threading;
using RalviRio.Common.Interfaces;
using RalviRio.Common.WorkerFramework;
using RalviRio.Core;

namespace RalviRio.Home
{
    /// <summary>
    /// The "recover" tool: opens the archive given by --archive (key password --password, if
    /// the archive has one) and recovers it, writing the server's messages to the dialog.
    /// Finished is raised with the result; errors before the recovery starts are thrown.
    /// </summary>
    internal sealed class RecoveryRunner
    {
        private readonly string path;
        private readonly byte[] masterKeyPassword;
        private readonly ConsoleOutputDialog output;
        private readonly bool inlineRecovery;

        public event EventHandler<ResultEventArgs<ErrorLevel>> Finished;

        public RecoveryRunner(ArgumentParser2 args, ConsoleOutputDialog output, bool inlineRecovery)
        {
            path = args.RequireArgument("archive");
            string password = args["password"];
            // An empty or missing password is passed on as null instead of as an empty byte array.
            masterKeyPassword = string.IsNullOrEmpty(password) ? null : Encoding.UTF8.GetBytes(password);
            this.output = output;
            this.inlineRecovery = inlineRecovery;
        }

        public void Run()
        {
            RalviRioDatabase database = RalviRioDatabase.Open(path, ProductInfo.ProductType, null, null, null, masterKeyPassword, "XXXXX-XXXXX-XXXXX-XXXXX-XXXXX", inlineRecovery, false);
            ErrorLevel result;
            using (SessionHost host = new SessionHost(new ClientFactory(), database.FullPath, null, database, null, null, false))
            {
                IServerInterface intf = new ClientInterface(host).Intf;
                Guid terminalID = intf.TerminalCreate();
                try
                {
                    Exception error = null;
                    Thread thread = new Thread(delegate ()
                    {
                        try
                        {
                            intf.StoreRecoverHome(terminalID, masterKeyPassword);
                        }
                        catch (Exception ex)
                        {
                            error = ex;
                        }
                    });
                    thread.Start();
                    // Reading continues while the worker is alive; a null read has nothing to
                    // show, and the loop asks again.
                    while (thread.IsAlive)
                    {
                        TerminalMessage[] messages = intf.TerminalReadMessages(terminalID, 1000, true);
                        if (messages == null)
                            continue;
                        foreach (TerminalMessage message in messages)
                        {
                            // Completion messages and messages without text are not shown.
                            if (!(message is TerminalCompletedMessage) && message.ToString() != null)
                                output.WriteLine(message.ToString());
                        }
                    }
                    // The worker's exception is reported by its message text only, and the run
                    // counts as Failed; FailedRecoverable is never chosen here.
                    if (error != null)
                    {
                        output.WriteLine(error.Message);
                        result = ErrorLevel.Failed;
                    }
                    else
                    {
                        result = ErrorLevel.Succeeded;
                    }
                }
                finally
                {
                    // This runs even when reading messages throws, so the terminal created above
                    // is always closed.
                    intf.TerminalClose(terminalID);
                }
            }
            Finished?.Invoke(this, new ResultEventArgs<ErrorLevel>(result));
        }
    }
}
