namespace CyviDor.Acrobat.Sdk.Structs
{
  using System;
  using Callbacks;
  
  /// <summary>
  /// Command handler table. The trailing reserved pointer stays in the layout even though nothing
  /// fills it.
  /// </summary>
  public struct AVCommandHandlerRec
  {
    public uint size;					/* size of this structure*/
    public AVCmdHandlerInitProc Initialize;				/* Called at plug-in initialization */
    public AVCmdHandlerTermProc Terminate;				/* called at termination */
    public AVRegisterCommandsProc RegisterCommands;		/* Called at AV initialization */
    public AVCommandCreatedProc Created;				/* Sets up anything necessary whenever a command is created */
    public AVCommandDestroyProc Destroy;				/* Cleans up anythine necessary whenever a command is destroyed */
    public AVCommandSetProc SetParams;					/* Sets command's parameters */
    public AVCommandGetProc GetParams;					/* Gets command's parameters */
    public AVCommandGetProc GetProps;						/* Retrieves information about a command */
    public AVCommandShowDialogProc ShowDialog;			/* Displays the command's dialog box -- not currently used */
    public AVCommandWorkProc Work;						/* Performs the command */
    public AVCommandCancelProc Cancel;					/* Called to cancel an operation already in progress */
    public AVCommandResetProc Reset;						/* Restores the command to its start state */
    public AVCommandPreflightSequenceProc PreflightSequence; /* Called before perfrozming a sequence of commands */
    public AVCommandPreflightFileProc PreflightFile;		/* Called to alloc a new command for performing an operation on a file */
    public AVCommandPostflightFileProc PostflightFile;	/* Called after performing an operation on a file */
    public AVCommandPostflightSequenceProc PostflightSequence; /* Called after resetting all of the commands in a sequence */
    public IntPtr reserved;
  }
}
