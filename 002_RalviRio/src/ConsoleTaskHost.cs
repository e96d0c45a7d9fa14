/*
 * Console implementation of IConsoleOutput for command-line commands. RunWorker subscribes to a
 * TaskWorker's events, starts it and polls every 250 ms until the worker is no longer busy, then
 * unsubscribes. Meanwhile it prints title and folder notifications and only changed progress
 * percentages and status texts. A worker that does not succeed sets CommandLineProgram.ExitCode to
 * 1; report workers print their text report, and others are checked with RequireSucceeded.
 * RunWithTerminal runs a callback on its own thread while relaying the server terminal's messages,
 * and always closes the terminal afterwards.
 */
using System;
using System.Threading;
using System.ComponentModel;
using RalviRio.Common.WorkerFramework;

// Console output for command line clients
internal sealed class ConsoleTaskHost : IConsoleOutput
{
	public ConsoleTaskHost(bool interactive)
	{
		this.interactive = interactive;
	}

	public bool Interactive { get { return this.interactive; } }

	/// <summary>
	/// interactive decides whether a key press cancels the running worker.
	/// </summary>
	bool interactive, verbose;
	public bool Verbose { get { return this.verbose; } set { this.verbose = value; } }

	TaskWorker currentWorker;

	public void Clear()
	{
		Console.Clear();
	}

	public void WriteLine(string line)
	{
		Console.WriteLine(line);
	}

	public void WriteLine(string line, params object[] args)
	{
		Console.WriteLine(string.Format(line, args));
	}

	public void RequireReady()
	{
	}

	public void RunWorker(TaskWorker worker, long? profileID)
	{
		this.currentWorker = worker;
		worker.Completed += this.worker_Completed;
		worker.Notification += this.worker_Notification;
		worker.ProgressChanged += this.worker_ProgressChanged;
		worker.StatusTextChanged += this.worker_StatusTextChanged;

		try
		{
			worker.Start();

			while (worker.IsBusy)
			{
				// In interactive mode any key requests cancellation; ReadKey(true) consumes the
				// key without echoing it. Polling continues until the worker stops being busy.
				if (this.interactive && Console.KeyAvailable)
				{
					Console.ReadKey(true);
					worker.CancelAsync();
				}

				Thread.Sleep(250);
			}
		}
		finally
		{
			// Handlers are removed in finally, so even a failed run leaves no subscriptions from
			// this host on the worker.
			worker.Completed -= this.worker_Completed;
			worker.Notification -= this.worker_Notification;
			worker.ProgressChanged -= this.worker_ProgressChanged;
			worker.StatusTextChanged -= this.worker_StatusTextChanged;
			this.currentWorker = null;
		}
	}

	private void worker_Completed(object sender, WorkerCompletedEventArgs e)
	{
		TaskWorker worker = (TaskWorker)sender;

		if (e.Result.Type != ManagedWorkerResultType.Succeeded)
		{
			CommandLineProgram.ExitCode = 1;
		}

		if (worker is OperationReport)
		{
			// Show worker result
			Console.Write(ReportTextWriter.GetResultText((OperationReport)worker));
		}
		else
		{
			// Non-report workers produce no text; their result goes through RequireSucceeded
			// instead.
			e.Result.RequireSucceeded();
		}
	}

	private void worker_Notification(object sender, WorkerNotificationEventArgs e)
	{
		switch (e.Type)
		{
			case WorkerNotificationType.SetTitle:
				Console.WriteLine("Title: " + e.DetailStr);
				break;

			case WorkerNotificationType.SetCurrentFolder:
				Console.WriteLine("Folder: " + e.DetailStr);
				break;

			default:
				break;
		}
	}

	private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
	{
		// Repeated percentages are skipped; the initial -1 lets a first 0% print. A value of 7
		// prints "Progress:   7%" because of the three-character padding.
		if (this._lastProgress == e.ProgressPercentage)
		{
			return;
		}

		Console.WriteLine("Progress: " + e.ProgressPercentage.ToString().PadLeft(3, ' ') + "%");
		this._lastProgress = e.ProgressPercentage;
	}
	private int _lastProgress = -1;

	private void worker_StatusTextChanged(object sender, WorkerStatusEventArgs e)
	{
		// Only changed texts print; since the field starts null, an initial null status text
		// prints nothing.
		if (this._lastStatusText == e.StatusText)
		{
			return;
		}

		Console.WriteLine("Status: " + e.StatusText);
		this._lastStatusText = e.StatusText;
	}
	private string _lastStatusText;

	public object RunWithTerminal(TerminalCallback method)
	{
		// The terminal is created before the thread starts and closed in finally, whether the
		// callback succeeds or throws.
		Guid terminalID = ServerContext.Current.Intf.TerminalCreate();

		try
		{
			object result = null;
			Exception error = null;

			// Exceptions from the callback are stored and rethrown on the calling thread after the
			// loop.
			System.Threading.Thread t = ThreadFactory.CreateSafeThread(delegate()
			{
				try
				{
					result = method(terminalID);
				}
				catch (Exception ex)
				{
					ExceptionHelper.PreserveStackTraceBeforeRethrow(ex);

					error = ex;
				}
			});

			t.Start();

			bool isCompleted = false;

			// isCompleted is set before the read, so one more read happens after the thread has
			// ended, draining its last messages. The loop also ends early on a finished message.
			while (!isCompleted)
			{
				if (!t.IsAlive)
				{
					isCompleted = true;
				}

				bool terminated = false;
				try
				{
					TerminalMessage[] messages = ServerContext.Current.Intf.TerminalReadMessages(terminalID, 1000, true);
					if (messages != null)
					{
						foreach (TerminalMessage msg in messages)
						{
							if (msg is TerminalFinishedMessage)
							{
								terminated = true;
								continue;
							}

							string text = msg.ToString();
							if (text != null)
							{
								this.WriteLine(text);
							}
						}
					}
				}
				catch (Exception ex)
				{
					// A read error is printed and retried after a one-second pause, without ending
					// the loop.
					this.WriteLine(ex.Message);
					Thread.Sleep(1000);
				}

				if (terminated)
				{
					// Waiting for the thread makes result and error final before they are checked.
					t.Join();
					break;
				}
			}

			if (error != null)
			{
				throw error;
			}

			return result;
		}
		finally
		{
			ServerContext.Current.Intf.TerminalClose(terminalID);
		}
	}
}
