/*
 * Work that takes a terminal Guid; it is the parameter type of ConsoleHost.RunWithTerminal, which
 * also returns object.
 */
using System;

internal delegate object TerminalAction(Guid terminalID);
