/*
 * Records the changes a Gantt data model raises as undo and redo entries, and replays their
 * inverses on request. The change event args themselves are the stored commands.
 * OnGanttModelChanged takes each activity, resource, constraint and reservation event and,
 * depending on _state, pushes it onto _undo or _redo or drops it. Undo and Redo set _state, apply
 * UndoCommand to popped entries, and let the model's resulting events land on the opposite list.
 * Two shared marker objects bracket macros, so a group is undone, redone and trimmed as one unit.
 * A static table keyed by model lets model code drive macros on every attached manager.
 */
using System;
using System.Data;
using System.Drawing.Design;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using ILOG.Views;
using ILOG.Views.Internal.Collections;

namespace ILOG.Views.Gantt.Data
{
  [DefaultProperty("GanttModel")]
  [DefaultEvent("UndoRedoChanged")]
  public class GanttModelUndoManager : MarshalByValueComponent
  {
    public GanttModelUndoManager() : this(null)
    {
    }
    /// <summary>
    /// Assigning through the GanttModel property, not the field, is what subscribes to the model's
    /// events and registers this manager in the static table; a null model leaves it detached.
    /// </summary>
    public GanttModelUndoManager(IGanttModel model)
    {
      GanttModel = model;
    }

    /// <summary>
    /// Unregistering must come before _model is cleared, because UnRegisterUndoManager looks up the
    /// table by this manager's GanttModel.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
	if (_model != null)
	{
	  UnRegisterUndoManager(this);
	  Disconnect(_model);
	  _model = null;
	}
      }
      base.Dispose(disposing);
    }
    
    /// <summary>
    /// Several managers may listen to one model, so each model key maps to a list; the first
    /// manager for a model creates that list.
    /// </summary>
    static void RegisterUndoManager(GanttModelUndoManager undoManager)
    {
      ArrayList undoManagers = 
	(_UndoManagers[undoManager.GanttModel] as ArrayList);
      if (undoManagers == null)
      {
	undoManagers = new ArrayList();
	_UndoManagers[undoManager.GanttModel] = undoManagers;
      }
      undoManagers.Add(undoManager);
    }
    /// <summary>
    /// Throws if the model has no list at all; when the last manager leaves, the key is removed so
    /// the table stops holding the model.
    /// </summary>
    static void UnRegisterUndoManager(GanttModelUndoManager undoManager)
    {
      ArrayList undoManagers = 
	(_UndoManagers[undoManager.GanttModel] as ArrayList);
      if (undoManagers == null)
      {
	throw new InvalidOperationException
	  ("Can unregister undo manager : Not registered");
      }
      else
      {
	undoManagers.Remove(undoManager);
	if (undoManagers.Count == 0)
	{
	  _UndoManagers.Remove(undoManager.GanttModel);
	}
      }
    }
    
    /// <summary>
    /// Lets model code open a macro on every manager attached to the model, so a compound change is
    /// grouped in each of their histories.
    /// </summary>
    static internal void BeginMacro(IGanttModel model)
    {
      ArrayList undoManagers = (_UndoManagers[model] as ArrayList);
      if (undoManagers != null)
      {
	foreach(GanttModelUndoManager undoManager in undoManagers)
	{
	  undoManager.BeginMacro();
	}
      }
    }
    /// <summary>
    /// Only managers still in a macro are ended, because the instance EndMacro throws when no macro
    /// is open.
    /// </summary>
    static internal void EndMacro(IGanttModel model)
    {
      ArrayList undoManagers = (_UndoManagers[model] as ArrayList);
      if (undoManagers != null)
      {
	foreach(GanttModelUndoManager undoManager in undoManagers)
	{
	  if (undoManager.IsInMacro)
	  {
	    undoManager.EndMacro();
	  }
	}
      }
    }
    /// <summary>
    /// Clears the history of every manager attached to the model; a model with no registered
    /// managers is a no-op.
    /// </summary>
    static internal void Reset(IGanttModel model)
    {
      ArrayList undoManagers = (_UndoManagers[model] as ArrayList);
      if (undoManagers != null)
      {
	foreach(GanttModelUndoManager undoManager in undoManagers)
	{
	  undoManager.Reset();
	}
      }
    }
    /// <summary>
    /// Reverts the open macro in each attached manager that is in one; the others are left alone.
    /// </summary>
    static internal void RollbackMacro(IGanttModel model)
    {
      ArrayList undoManagers = (_UndoManagers[model] as ArrayList);
      if (undoManagers != null)
      {
	foreach(GanttModelUndoManager undoManager in undoManagers)
	{
	  if (undoManager.IsInMacro)
	  {
	    undoManager.RollbackMacro();
	  }
	}
      }
    }
    
    /// <summary>
    /// A model that is also an IComponent detaches itself from this manager when it is disposed.
    /// </summary>
    void Connect(IGanttModel model)
    {
      if (model is IComponent)
      {
	((IComponent)model).Disposed +=
	  new EventHandler(DetachGanttModel);
      }

      model.ActivitiesChanged +=
	new ActivitiesChangeEventHandler(ActivitiesChanged);
      model.ResourcesChanged +=
	new ResourcesChangeEventHandler(ResourcesChanged);
      model.ConstraintsChanged +=
	new ConstraintsChangeEventHandler(ConstraintsChanged);
      model.ReservationsChanged +=
	new ReservationsChangeEventHandler(ReservationsChanged);
    }
    /// <summary>
    /// Unsubscribing with freshly created delegates works because delegates with the same target
    /// and method compare equal.
    /// </summary>
    void Disconnect(IGanttModel model)
    {
      if (model is IComponent)
      {
	((IComponent)model).Disposed -=
	  new EventHandler(DetachGanttModel);
      }

      model.ActivitiesChanged -=
	new ActivitiesChangeEventHandler(ActivitiesChanged);
      model.ResourcesChanged -=
	new ResourcesChangeEventHandler(ResourcesChanged);
      model.ConstraintsChanged -=
	new ConstraintsChangeEventHandler(ConstraintsChanged);
      model.ReservationsChanged -=
	new ReservationsChangeEventHandler(ReservationsChanged);
    }

    /// <summary>
    /// Going through the property clears both lists, unregisters and unsubscribes, so no entries
    /// keep pointing at the disposed model.
    /// </summary>
    void DetachGanttModel(object sender, EventArgs e)
    {
      GanttModel = null;
    }

    void ActivitiesChanged(object sender, ActivitiesChangeEventArgs e)
    {
      OnGanttModelChanged(e);
    }
    void ResourcesChanged(object sender, ResourcesChangeEventArgs e)
    {
      OnGanttModelChanged(e);
    }
    void ConstraintsChanged(object sender, ConstraintsChangeEventArgs e)
    {
      OnGanttModelChanged(e);
    }
    void ReservationsChanged(object sender, ReservationsChangeEventArgs e)
    {
      OnGanttModelChanged(e);
    }
    /// <summary>
    /// Dispatches on _state. While Undo or Redo runs, the model's events are the inverse changes,
    /// and they are stored on the opposite list. During a rollback they are dropped. In Record mode
    /// they become new user history. Events whose Synthetic flag is set are never recorded.
    /// </summary>
    protected virtual void OnGanttModelChanged(object command)
    {
      // While recording is paused after a Reset, the end of an open Adjusting macro is still seen.
      if (_stopRecording && _state == UndoManagerState.Record && _macroCommand != null &&
	  !MustIgnoreCommand(command) && ShouldStopMacro(command))
      {
	// Once the nesting count reaches zero, EndMacro also clears _stopRecording and _macroCommand,
	// so normal recording resumes with the next event.
	EndMacro();
	return;
      }
      if (!_stopRecording && !MustIgnoreCommand(command))
      {
	switch(_state)
	{
	// Reverting an entry makes the model raise the opposite change, and that change is exactly
	// what Redo will later need to revert again.
	case UndoManagerState.Undo:
	  {
	    PushRedoCommand(command);
	    OnUndoRedoChanged(EventArgs.Empty);
	    break;
	  }
	// Redo runs outside any macro, since Redo throws otherwise, so each re-applied change is
	// trimmed against the limit at once.
	case UndoManagerState.Redo:
	  {
	    PushUndoCommand(command);
	    if (!IsInMacro)
	    {
	      TrimToLimit();
	    }
	    OnUndoRedoChanged(EventArgs.Empty);
	    break;
	  }
	// A rolled-back macro leaves no history, so the model's events for it are discarded.
	case UndoManagerState.Rollback:
	  {
	    break;
	  }
	case UndoManagerState.Record:
  	  {
	    if (IsUndoable(command))
	    {
	      // Example: setting an activity's Adjusting property to true opens a macro. That change
	      // itself becomes the macro's first entry, so the drag it starts is undone as one step.
	      if (ShouldStartMacro(command))
	      {
		_macroCommand = command;
		BeginMacro();
	      }

	      // A fresh user change makes the old redo history unreachable, so it is discarded.
	      ResetRedoCommands();
	      PushUndoCommand(command);

	      // Trimming waits while a macro is open, so the oldest group is only ever cut once its
	      // _EndMacro exists.
	      if (!IsInMacro)
	      {
		TrimToLimit();
	      }
	      else
	      {
		if (ShouldStopMacro(command))
		{
		  // Returns before raising UndoRedoChanged here, because EndMacro raises it once the
		  // outermost macro closes.
		  EndMacro();
		  _macroCommand = null;
		  return;
		}
	      }
	      OnUndoRedoChanged(EventArgs.Empty);
	    }
	    else
	    {
	      // A non-undoable event, such as a Reset action, wipes all history. If a macro was open,
	      // its marker and nesting count are restored, and _stopRecording makes later events be
	      // ignored until the macro's stop event, which is handled by the first branch above.
	      int inMacro = _inMacro;
	      object macroCommand = _macroCommand;
	      Reset();
	      if (inMacro != 0)
	      {
		PushUndoCommand(_BeginMacro);
		_inMacro = inMacro;
		_macroCommand = macroCommand;
		_stopRecording = true;
	      }
	    }
	    break;
	  }
	}
      }
    }
    
    /// <summary>
    /// The check is strict, so exactly _limit entries are kept. Macro markers count as entries too.
    /// </summary>
    bool UndoLimitReached
    {
      get {return (_undo.Count > (long)_limit);}
    }

    /// <summary>
    /// Drops the oldest entry. If that entry opens a macro, everything up to and including its
    /// _EndMacro goes as well. Example: [A, Begin, B, C, End, D] with limit 3 drops A, then Begin
    /// through End, leaving [D].
    /// </summary>
    void RemoveUndoHead()
    {
      if (_undo.Count != 0)
      {
	object command = _undo.First.Value;
	_undo.RemoveCell(_undo.First);
	if (command == _BeginMacro)
	{
	  while (_undo.Count != 0 && command != _EndMacro)
	  {
	    command = _undo.First.Value;
	    _undo.RemoveCell(_undo.First);
	  }
	}
      }
    }
    void TrimToLimit()
    {
      while (UndoLimitReached)
      {
	RemoveUndoHead();
      }
    }
    
    void ResetUndoCommands()
    {
      _undo.Clear();
    }
    void ResetRedoCommands()
    {
      _redo.Clear();
    }
    /// <summary>
    /// The Last cell is the top of each stack, and null stands for an empty stack.
    /// </summary>
    object PeekUndoCommand()
    {
      if (_undo.Count != 0)
      {
	return _undo.Last.Value;
      }
      return null;
    }
    object PeekRedoCommand()
    {
      if (_redo.Count != 0)
      {
	return _redo.Last.Value;
      }
      return null;
    }
    object PopUndoCommand()
    {
      object obj = PeekUndoCommand();
      if (obj != null)
      {
	_undo.RemoveCell(_undo.Last);
      }
      return obj;
    }
    object PopRedoCommand()
    {
      object obj = PeekRedoCommand();
      if (obj != null)
      {
	_redo.RemoveCell(_redo.Last);
      }
      return obj;
    }
    /// <summary>
    /// When compression merges the new command with the top one, the top is popped and the merged
    /// command replaces both. A null result means the two changes cancel out, so neither is kept.
    /// </summary>
    void PushUndoCommand(object command, bool compress)
    {
      object compressedCommand;
      
      if (compress && 
	  CompressUndoCommands(PeekUndoCommand(),
			       command,
			       out compressedCommand))
      {
	PopUndoCommand();
	command = compressedCommand;
      }
      
      if (command != null)
      {
	_undo.Append(command);
      }
    }
    /// <summary>
    /// Compression only happens inside a macro, so separate user actions always stay separate undo
    /// steps.
    /// </summary>
    void PushUndoCommand(object command)
    {
      PushUndoCommand(command, IsInMacro);
    }
    void PushRedoCommand(object command)
    {
      _redo.Append(command);
    }

    /// <summary>
    /// Properties are resolved by name through TypeDescriptor. A read-only property is silently
    /// left unchanged.
    /// </summary>
    void SetPropertyValue(object instance, string property, object value)
    {
      PropertyDescriptorCollection properties =
	TypeDescriptor.GetProperties(instance);
      PropertyDescriptor prop = properties[property];
      if (!prop.IsReadOnly)
      {
	prop.SetValue(instance, value);
      }
    }
    
    /// <summary>
    /// Only an activity's Adjusting change can open a macro. Any other object, including the marker
    /// objects, is rejected with ArgumentException.
    /// </summary>
    bool ShouldStartMacro(object command)
    {
      if (command is ActivitiesChangeEventArgs)
	return ShouldStartMacro(command as ActivitiesChangeEventArgs);
	
      if (command is ResourcesChangeEventArgs)
	return ShouldStartMacro(command as ResourcesChangeEventArgs);

      if (command is ConstraintsChangeEventArgs)
	return ShouldStartMacro(command as ConstraintsChangeEventArgs);

      if (command is ReservationsChangeEventArgs)
	return ShouldStartMacro(command as ReservationsChangeEventArgs);

      throw new ArgumentException("Unknown command !");
    }
    bool ShouldStartMacro(ActivitiesChangeEventArgs e)
    {
      bool value = true;

      return (e.Action == ActivitiesAction.PropertyChange &&
	      e.Property == "Adjusting" &&
	      (bool)e.Value == value);
    }
    bool ShouldStartMacro(ResourcesChangeEventArgs e)
    {
      return false;
    }
    bool ShouldStartMacro(ConstraintsChangeEventArgs e)
    {
      return false;
    }
    bool ShouldStartMacro(ReservationsChangeEventArgs e)
    {
      return false;
    }

    bool ShouldStopMacro(object command)
    {
      if (command is ActivitiesChangeEventArgs)
	return ShouldStopMacro(command as ActivitiesChangeEventArgs);
	
      if (command is ResourcesChangeEventArgs)
	return ShouldStopMacro(command as ResourcesChangeEventArgs);

      if (command is ConstraintsChangeEventArgs)
	return ShouldStopMacro(command as ConstraintsChangeEventArgs);

      if (command is ReservationsChangeEventArgs)
	return ShouldStopMacro(command as ReservationsChangeEventArgs);

      throw new ArgumentException("Unknown command !");
    }
    /// <summary>
    /// A macro also stops when the activity whose change opened it has left the model, so a deleted
    /// activity cannot keep recording paused.
    /// </summary>
    bool ShouldStopMacro(ActivitiesChangeEventArgs e)
    {
      if (_macroCommand is ActivitiesChangeEventArgs &&
	  !((ActivitiesChangeEventArgs)_macroCommand).Activity.IsInModel)
      {
	return true;
      }
      
      return (e.Action == ActivitiesAction.PropertyChange &&
	      e.Property == "Adjusting" &&
	      !(bool)e.Value);
    }
    bool ShouldStopMacro(ResourcesChangeEventArgs e)
    {
      return false;
    }
    bool ShouldStopMacro(ConstraintsChangeEventArgs e)
    {
      return false;
    }
    bool ShouldStopMacro(ReservationsChangeEventArgs e)
    {
      return false;
    }
    
    /// <summary>
    /// Only commands of the same runtime type are merged. A null on either side, for instance an
    /// empty undo stack, means no merge.
    /// </summary>
    bool CompressUndoCommands(object command1,
			      object command2,
			      out object command)
    {
      if (command1 == null || command2 == null ||
	  command1.GetType() != command2.GetType())
      {
	command = null;
	return false;
      }
      if (command1 is ActivitiesChangeEventArgs)
      {
	ActivitiesChangeEventArgs activitiesCommand;
	if (CompressUndoCommands(command1 as ActivitiesChangeEventArgs,
				 command2 as ActivitiesChangeEventArgs,
				 out activitiesCommand))
	{
	  command = activitiesCommand;
	  return true;
	}
      }
      else
      {
	if (command1 is ResourcesChangeEventArgs)
	{
	  ResourcesChangeEventArgs resourcesCommand;
	  if (CompressUndoCommands(command1 as ResourcesChangeEventArgs,
				   command2 as ResourcesChangeEventArgs,
				   out resourcesCommand))
	  {
	    command = resourcesCommand;
	    return true;
	  }
	}
	else
	{
	  if (command1 is ConstraintsChangeEventArgs)
	  {
	    ConstraintsChangeEventArgs constraintsCommand;
	    if (CompressUndoCommands(command1 as ConstraintsChangeEventArgs,
				     command1 as ConstraintsChangeEventArgs,
				     out constraintsCommand))
	    {
	      command = constraintsCommand;
	      return true;
	    }
	  }
	  else
	  {
	    ReservationsChangeEventArgs reservationsCommand;
	    if (command1 is ReservationsChangeEventArgs &&
	        CompressUndoCommands(command1 as ReservationsChangeEventArgs,
				     command2 as ReservationsChangeEventArgs,
				     out reservationsCommand))
	    {
	      command = reservationsCommand;
	      return true;
	    }
	  }
	}
      }
      command = null;
      return false;
    }
    /// <summary>
    /// Merges two changes of the same property on the same activity into one from the first old
    /// value to the second new value. Example: Start 1→2 then 2→3 gives 1→3. Following that with
    /// 3→1 matches both ends, so command is null and the pair vanishes.
    /// </summary>
    bool CompressUndoCommands(ActivitiesChangeEventArgs command1,
			      ActivitiesChangeEventArgs command2,
			      out ActivitiesChangeEventArgs command)
    {
      if (command1.Activity == command2.Activity &&
	  command1.Action == command2.Action &&
	  command1.Action == ActivitiesAction.PropertyChange &&
	  command1.Property == command2.Property)
      {
	bool valuesAreSame = 
	  ((command1.Value == null && command2.OldValue == null) ||
	   (command1.Value != null && command1.Value.Equals(command2.OldValue)
	    ));
	bool oldValuesAreSame =
	  ((command1.OldValue == null && command2.Value == null) ||
	   (command1.OldValue != null && command1.OldValue.Equals(command2.Value)
	    ));
	if (valuesAreSame && oldValuesAreSame)
	{
	  command = null;
	}
	else
	{
	  command = new ActivitiesChangeEventArgs(command1.Activity,
						  command1.Property,
						  command2.Value,
						  command1.OldValue);
	}
	return true;
      }
      command = null;
      return false;
    }
    bool CompressUndoCommands(ResourcesChangeEventArgs command1,
			      ResourcesChangeEventArgs command2,
			      out ResourcesChangeEventArgs command)
    {
      command = null;
      return false;
    }
    bool CompressUndoCommands(ConstraintsChangeEventArgs command1,
			      ConstraintsChangeEventArgs command2,
			      out ConstraintsChangeEventArgs command)
    {
      command = null;
      return false;
    }
    bool CompressUndoCommands(ReservationsChangeEventArgs command1,
			      ReservationsChangeEventArgs command2,
			      out ReservationsChangeEventArgs command)
    {
      command = null;
      return false;
    }

    /// <summary>
    /// Events marked Synthetic are never recorded, whatever the state.
    /// </summary>
    protected virtual bool MustIgnoreCommand(object command)
    {
      if (command is ActivitiesChangeEventArgs)
	return MustIgnoreCommand(command as ActivitiesChangeEventArgs);
	
      if (command is ResourcesChangeEventArgs)
	return MustIgnoreCommand(command as ResourcesChangeEventArgs);

      if (command is ConstraintsChangeEventArgs)
	return MustIgnoreCommand(command as ConstraintsChangeEventArgs);

      if (command is ReservationsChangeEventArgs)
	return MustIgnoreCommand(command as ReservationsChangeEventArgs);

      throw new ArgumentException("Unknown command !");
    }
    bool MustIgnoreCommand(ActivitiesChangeEventArgs e)
    {
      return e.Synthetic;
    }
    bool MustIgnoreCommand(ResourcesChangeEventArgs e)
    {
      return e.Synthetic;
    }
    bool MustIgnoreCommand(ConstraintsChangeEventArgs e)
    {
      return e.Synthetic;
    }
    bool MustIgnoreCommand(ReservationsChangeEventArgs e)
    {
      return e.Synthetic;
    }

    /// <summary>
    /// Every action except Reset can be undone. Reset events instead wipe the history in
    /// OnGanttModelChanged.
    /// </summary>
    protected virtual bool IsUndoable(object command)
    {
      if (command is ActivitiesChangeEventArgs)
	return IsUndoable(command as ActivitiesChangeEventArgs);
	
      if (command is ResourcesChangeEventArgs)
	return IsUndoable(command as ResourcesChangeEventArgs);

      if (command is ConstraintsChangeEventArgs)
	return IsUndoable(command as ConstraintsChangeEventArgs);

      if (command is ReservationsChangeEventArgs)
	return IsUndoable(command as ReservationsChangeEventArgs);

      throw new ArgumentException("Unknown command !");
    }
    bool IsUndoable(ActivitiesChangeEventArgs e)
    {
      return !(e.Action == ActivitiesAction.Reset);
    }
    bool IsUndoable(ResourcesChangeEventArgs e)
    {
      return !(e.Action == ResourcesAction.Reset);
    }
    bool IsUndoable(ConstraintsChangeEventArgs e)
    {
      return !(e.Action == ConstraintsAction.Reset);
    }
    bool IsUndoable(ReservationsChangeEventArgs e)
    {
      return !(e.Action == ReservationsAction.Reset);
    }

    /// <summary>
    /// Applies the inverse of a stored event. Redo uses this too, because redo entries are
    /// themselves the inverse events captured during Undo.
    /// </summary>
    protected virtual void UndoCommand(object command)
    {
      if (command is ActivitiesChangeEventArgs)
	UndoActivitiesCommand(command as ActivitiesChangeEventArgs);
      else
      {
	if (command is ResourcesChangeEventArgs)
	  UndoResourcesCommand(command as ResourcesChangeEventArgs);
	else
	{
	  if (command is ConstraintsChangeEventArgs)
	    UndoConstraintsCommand(command as ConstraintsChangeEventArgs);
	  else
	  {
	    if (command is ReservationsChangeEventArgs)
	      UndoReservationsCommand(command as ReservationsChangeEventArgs);
	    else
	      throw new ArgumentException("Unknown command !");
	  }
	}
      }
    }
    /// <summary>
    /// A null Activity means the change hit the top-level list. Add removes Children.Length items
    /// starting at Index, and Delete reinserts the saved children there. Actions without a case,
    /// such as Reset, do nothing.
    /// </summary>
    void UndoActivitiesCommand(ActivitiesChangeEventArgs e)
    {
      switch(e.Action)
      {
      case ActivitiesAction.Add:
	{
	  if (e.Activity == null)
	  {
	    GanttModel.Activities.RemoveRange(e.Index,
					      e.Children.Length);
	  }
	  else
	  {
	    e.Activity.ChildActivities.RemoveRange(e.Index,
						   e.Children.Length);
	  }
	  break;
	}
      case ActivitiesAction.Delete:
	{
	  if (e.Activity == null)
	  {
	    GanttModel.Activities.InsertRange(e.Index,
					      e.Children);
	  }
	  else
	  {
	    e.Activity.ChildActivities.InsertRange(e.Index,
						   e.Children);
	  }
	  break;
	}
      case ActivitiesAction.Move:
	{
	  GanttModel.MoveActivity(e.Activity, e.OldParent, e.OldIndex);
	  break;
	}
      case ActivitiesAction.PropertyChange:
	{
	  SetPropertyValue(e.Activity, e.Property, e.OldValue);
	  break;
	}
      }
    }
    void UndoResourcesCommand(ResourcesChangeEventArgs e)
    {
      switch(e.Action)
      {
      case ResourcesAction.Add:
	{
	  if (e.Resource == null)
	  {
	    GanttModel.Resources.RemoveRange(e.Index,
					     e.Children.Length);
	  }
	  else
	  {
	    e.Resource.ChildResources.RemoveRange(e.Index,
						  e.Children.Length);
	  }
	  break;
	}
      case ResourcesAction.Delete:
	{
	  if (e.Resource == null)
	  {
	    GanttModel.Resources.InsertRange(e.Index,
					     e.Children);
	  }
	  else
	  {
	    e.Resource.ChildResources.InsertRange(e.Index,
						  e.Children);
	  }
	  break;
	}
      case ResourcesAction.Move:
	{
	  GanttModel.MoveResource(e.Resource, e.OldParent, e.OldIndex);
	  break;
	}
      case ResourcesAction.PropertyChange:
	{
	  SetPropertyValue(e.Resource, e.Property, e.OldValue);
	  break;
	}
      }
    }
    /// <summary>
    /// Constraints and reservations are added and removed by item rather than by position, so no
    /// index is needed.
    /// </summary>
    void UndoConstraintsCommand(ConstraintsChangeEventArgs e)
    {
      switch(e.Action)
      {
      case ConstraintsAction.Add:
	{
	  GanttModel.Constraints.RemoveRange(e.Constraints);
	  break;
	}
      case ConstraintsAction.Delete:
	{
	  GanttModel.Constraints.AddRange(e.Constraints);
	  break;
	}
      case ConstraintsAction.PropertyChange:
	{
	  SetPropertyValue(e.Constraint, e.Property, e.OldValue);
	  break;
	}
      }
    }
    void UndoReservationsCommand(ReservationsChangeEventArgs e)
    {
      switch(e.Action)
      {
      case ReservationsAction.Add:
	{
	  GanttModel.Reservations.RemoveRange(e.Reservations);
	  break;
	}
      case ReservationsAction.Delete:
	{
	  GanttModel.Reservations.AddRange(e.Reservations);
	  break;
	}
      case ReservationsAction.PropertyChange:
	{
	  SetPropertyValue(e.Reservation, e.Property, e.OldValue);
	  break;
	}
      }
    }
    
    [Category("Data")]
    [Description("Occurs when commands have been added or removed " +
		 "from the undo/redo manager.")]
    public event EventHandler UndoRedoChanged;
    protected virtual void OnUndoRedoChanged(EventArgs e)
    {
      if (UndoRedoChanged != null)
      {
	UndoRedoChanged(this, e);
      }
    }
    
    /// <summary>
    /// Shared by all instances; it maps each model to the list of managers listening to it.
    /// </summary>
    static Hashtable _UndoManagers = new Hashtable();
    
    /// <summary>
    /// Record is the normal mode. The other three are set only while Undo, Redo or RollbackMacro
    /// runs, and each restores the previous state afterwards.
    /// </summary>
    enum UndoManagerState {Record, Undo, Redo, Rollback};
    
    /// <summary>
    /// Lowering the limit trims the oldest entries at once.
    /// </summary>
    internal int Limit
    {
      get {return _limit;}
      set
      {
	_limit = value;
	if (_undo.Count > _limit)
	{
	  TrimToLimit();
	}
      }
    }

    [Browsable(false)]
    public bool CanUndo
    {
      get {return _undo.Count != 0;}
    }
    [Browsable(false)]
    public bool CanRedo
    {
      get {return _redo.Count != 0;}
    }
    /// <summary>
    /// Both lists are cleared on a switch, since their entries point at the old model's objects.
    /// Unregistering and disconnecting happen before _model changes, because the registry is keyed
    /// by the current GanttModel.
    /// </summary>
    [DefaultValue(null)]
    [Category("Data")]
    [Description("The Gantt data model to listen to.")]
    public IGanttModel GanttModel
    {
      get {return _model;}
      set
      {
	if (_model != value)
	{
	  ResetUndoCommands();
	  ResetRedoCommands();
	  
	  if (_model != null)
	  {
	    UnRegisterUndoManager(this);
	    Disconnect(_model);
	  }
	  _model = value;

	  if (_model != null)
	  {
	    Connect(_model);
	    RegisterUndoManager(this);
	  }

	  OnUndoRedoChanged(EventArgs.Empty);
	}
      }
    }
    /// <summary>
    /// _inMacro is a nesting depth, so IsInMacro stays true until every BeginMacro has a matching
    /// EndMacro.
    /// </summary>
    [Browsable(false)]
    public bool IsInMacro
    {
      get {return _inMacro != 0;}
    }
    
    /// <summary>
    /// Only the outermost call pushes the marker. Calling it twice gives one _BeginMacro and a
    /// depth of 2.
    /// </summary>
    public void BeginMacro()
    {
      if (_inMacro == 0)
      {
	PushUndoCommand(_BeginMacro);
      }
      _inMacro++;
    }
    /// <summary>
    /// Throws when no macro is open. Inner calls only decrement the depth, and the outermost call
    /// closes the group and re-enables normal recording.
    /// </summary>
    public void EndMacro()
    {
      if (!IsInMacro)
      {
	throw new InvalidOperationException
	  ("Undo manager not in macro mode !");
      }
      _inMacro--;
      if (_inMacro == 0)
      {
	_macroCommand = null;
	_stopRecording = false;

	// A macro that recorded nothing leaves its _BeginMacro on top, so the marker is popped instead
	// of keeping an empty group.
	if (PeekUndoCommand() != _BeginMacro)
	{
	  PushUndoCommand(_EndMacro);
	}
	else
	{
	  PopUndoCommand();
	}

	TrimToLimit();
	OnUndoRedoChanged(EventArgs.Empty);
      }
    }
    /// <summary>
    /// Throws inside a macro and does nothing on an empty stack. For a group, _EndMacro goes to
    /// redo first, then each entry is reverted, its inverse events going to redo, and _BeginMacro
    /// last. The redo stack therefore holds the group with _BeginMacro on top, in the order Redo
    /// expects.
    /// </summary>
    public void Undo()
    {
      if (IsInMacro)
      {
	throw new InvalidOperationException
	  ("Cannot undo : Undo manager is in macro mode !");
      }
      object command = PopUndoCommand();
      if (command != null)
      {
	UndoManagerState oldState = _state;
	_state = UndoManagerState.Undo;
	  
	if (command == _EndMacro)
	{
            PushRedoCommand(command);
            command = PopUndoCommand();

	  while (command != _BeginMacro)
          {
              UndoCommand(command);
              command = PopUndoCommand();
          }
	  PushRedoCommand(command);
	}
	else
	{
	  UndoCommand(command);
	}
	  
	_state = oldState;
	OnUndoRedoChanged(EventArgs.Empty);
      }
    }
    /// <summary>
    /// Mirrors Undo. It pops _BeginMacro first, re-applies entries up to _EndMacro, and lets the
    /// model's events rebuild the group on the undo stack between the two markers.
    /// </summary>
    public void Redo()
    {
      if (IsInMacro)
      {
	throw new InvalidOperationException
	  ("Cannot redo : Undo manager is in macro mode !");
      }
      object command = PopRedoCommand();
      if (command != null)
      {
	UndoManagerState oldState = _state;
	_state = UndoManagerState.Redo;

	if (command == _BeginMacro)
	{
	  PushUndoCommand(command);
	  command = PopRedoCommand();
	  for (; command != _EndMacro; command = PopRedoCommand())
	  {
	    UndoCommand(command);
	  }
	  PushUndoCommand(command);
	}
	else
	{
	  UndoCommand(command);
	}

	_state = oldState;
	OnUndoRedoChanged(EventArgs.Empty);
      }
    }
    /// <summary>
    /// Clears both stacks and every piece of macro state, and returns to Record mode.
    /// </summary>
    public void Reset()
    {
      ResetUndoCommands();
      ResetRedoCommands();
      _inMacro = 0;
      _stopRecording = false;
      _state = UndoManagerState.Record;
      _macroCommand = null;
      OnUndoRedoChanged(EventArgs.Empty);
    }
    /// <summary>
    /// Reverts and discards every entry back to the outermost _BeginMacro, which is also removed.
    /// The whole nesting is closed at once, whatever its depth.
    /// </summary>
    public void RollbackMacro()
    {
      if (!IsInMacro)
      {
	throw new InvalidOperationException
	  ("Cannot roll back macro : Undo manager is not in macro mode !");
      }
      UndoManagerState oldState = _state;
      _state = UndoManagerState.Rollback;
      
      for (object command = PopUndoCommand();
	   command != _BeginMacro;
	   command = PopUndoCommand())
      {
	UndoCommand(command);
      }
      
      _inMacro = 0;
      _macroCommand = null;
      _stopRecording = false;
      _state = oldState;

      OnUndoRedoChanged(EventArgs.Empty);
    }

    /// <summary>
    /// Markers are compared by reference. Being plain objects, they never share a type with an
    /// event, so compression never merges them.
    /// </summary>
    static object _BeginMacro = new object();
    static object _EndMacro = new object();

    IGanttModel _model;
    /// <summary>
    /// Each list is used as a stack whose Last cell is the most recent entry.
    /// </summary>
    LinkedList _undo = new LinkedList();
    LinkedList _redo = new LinkedList();
    /// <summary>
    /// Nesting depth of BeginMacro calls; 0 means no macro is open.
    /// </summary>
    int _inMacro = 0;
    /// <summary>
    /// Set after a Reset event inside a macro. Ordinary recording stays off until the macro's stop
    /// event arrives.
    /// </summary>
    bool _stopRecording = false;
    /// <summary>
    /// The event that opened the current macro; ShouldStopMacro checks whether its activity is
    /// still in the model.
    /// </summary>
    object _macroCommand;
    UndoManagerState _state = UndoManagerState.Record;
    int _limit = Int32.MaxValue / 2;
  }
}
