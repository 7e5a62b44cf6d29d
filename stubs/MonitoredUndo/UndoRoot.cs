// Replaces UndoService, UndoRoot, UndoBatch and DefaultChangeFactory of the MonitoredUndo library
// (with the members of the fork this code calls: OperationHappened, UndoService.Clear).
// Changes are recorded per root object; a batch groups them into one undo step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Runtime.CompilerServices;

namespace MonitoredUndo
{
    public enum UndoRedoOperationType
    {
        Undo,
        Redo,
        Batch
    }

    public delegate void UndoRedoOperationHandler(UndoRedoOperationType type);

    /// <summary>Hands out one UndoRoot per root object.</summary>
    public class UndoService
    {
        private readonly Dictionary<object, UndoRoot> _roots = new Dictionary<object, UndoRoot>(ReferenceComparer.Instance);

        public static UndoService Current { get; } = new UndoService();

        public UndoRoot this[object root]
        {
            get
            {
                if (root == null)
                    return null;
                if (!_roots.TryGetValue(root, out var undoRoot))
                    _roots[root] = undoRoot = new UndoRoot(root);
                return undoRoot;
            }
        }

        /// <summary>Forgets every root together with its history and handlers.</summary>
        public void Clear()
        {
            foreach (var root in _roots.Values)
                root.Clear();
            _roots.Clear();
        }

        private sealed class ReferenceComparer : IEqualityComparer<object>
        {
            public static readonly ReferenceComparer Instance = new ReferenceComparer();
            public new bool Equals(object x, object y) => ReferenceEquals(x, y);
            public int GetHashCode(object obj) => RuntimeHelpers.GetHashCode(obj);
        }
    }

    /// <summary>The undo and redo history of one root. The newest change set comes first in both stacks.</summary>
    public class UndoRoot
    {
        private readonly List<ChangeSet> _undo = new List<ChangeSet>();
        private readonly List<ChangeSet> _redo = new List<ChangeSet>();
        private ChangeSet _batch;
        private bool _consolidate;
        private int _batchDepth;

        public UndoRoot(object root)
        {
            Root = root;
        }

        public object Root { get; }

        /// <summary>Raised before an undo or redo runs (the set concerned is on top of its stack),
        /// and after a change set has been pushed on the undo stack (Batch).</summary>
        public event UndoRedoOperationHandler OperationHappened;

        public IEnumerable<ChangeSet> UndoStack => _undo;
        public IEnumerable<ChangeSet> RedoStack => _redo;
        public bool CanUndo => _undo.Count > 0;
        public bool CanRedo => _redo.Count > 0;
        public bool IsInBatch => _batchDepth > 0;
        public bool IsUndoingOrRedoing { get; private set; }

        /// <summary>Opens a batch; nested calls join the open one. The set is on top of UndoStack
        /// while the batch is open.</summary>
        public void BeginChangeSetBatch(string description, bool consolidateChangesForSameInstance)
        {
            if (_batchDepth++ == 0)
            {
                _batch = new ChangeSet(this, description);
                _consolidate = consolidateChangesForSameInstance;
                _undo.Insert(0, _batch);
            }
            _batch.BatchDescriptionList.Add(description);
        }

        public void EndChangeSetBatch()
        {
            if (_batchDepth == 0 || --_batchDepth > 0)
                return;
            var batch = _batch;
            _batch = null;
            if (batch.IsEmpty)
                _undo.Remove(batch);
            else
                OperationHappened?.Invoke(UndoRedoOperationType.Batch);
        }

        public void AddChange(Change change, string description)
        {
            if (IsUndoingOrRedoing)
                return;
            _redo.Clear();
            if (_batch != null)
            {
                _batch.Add(change, _consolidate);
                return;
            }
            var set = new ChangeSet(this, description);
            set.Add(change, false);
            _undo.Insert(0, set);
            OperationHappened?.Invoke(UndoRedoOperationType.Batch);
        }

        public void Undo()
        {
            if (IsInBatch)
                EndChangeSetBatch();
            if (_undo.Count == 0)
                return;
            OperationHappened?.Invoke(UndoRedoOperationType.Undo);
            var set = _undo[0];
            _undo.RemoveAt(0);
            Replay(set.Undo);
            _redo.Insert(0, set);
        }

        public void Redo()
        {
            if (IsInBatch)
                EndChangeSetBatch();
            if (_redo.Count == 0)
                return;
            OperationHappened?.Invoke(UndoRedoOperationType.Redo);
            var set = _redo[0];
            _redo.RemoveAt(0);
            Replay(set.Redo);
            _undo.Insert(0, set);
        }

        public void Clear()
        {
            _undo.Clear();
            _redo.Clear();
            _batch = null;
            _batchDepth = 0;
        }

        private void Replay(Action action)
        {
            IsUndoingOrRedoing = true;
            try
            {
                action();
            }
            finally
            {
                IsUndoingOrRedoing = false;
            }
        }
    }

    /// <summary>Opens a batch on the undo root of an instance; disposing it ends the batch.</summary>
    public class UndoBatch : IDisposable
    {
        private UndoRoot _root;

        public UndoBatch(ISupportsUndo instance, string description, bool consolidateChangesForSameInstance = false)
            : this(instance == null ? null : UndoService.Current[instance.GetUndoRoot()], description, consolidateChangesForSameInstance)
        {
        }

        public UndoBatch(UndoRoot root, string description, bool consolidateChangesForSameInstance = false)
        {
            _root = root;
            _root?.BeginChangeSetBatch(description, consolidateChangesForSameInstance);
        }

        public void Dispose()
        {
            _root?.EndChangeSetBatch();
            _root = null;
        }
    }

    /// <summary>Turns property and collection changes of an ISupportsUndo instance into recorded changes.</summary>
    public class DefaultChangeFactory
    {
        public static DefaultChangeFactory Current { get; } = new DefaultChangeFactory();

        public void OnChanging(object instance, string propertyName, object oldValue, object newValue)
        {
            var root = RootOf(instance);
            if (root == null || root.IsUndoingOrRedoing || Equals(oldValue, newValue))
                return;
            root.AddChange(new PropertyChange(instance, propertyName, oldValue, newValue), "Changed " + propertyName);
        }

        /// <summary>
        /// A Reset event records nothing here, whereas MonitoredUndo's factory throws
        /// NotSupportedException for it. Move and Replace become a removal plus an addition here,
        /// where MonitoredUndo records a move or replace change.
        /// </summary>
        public void OnCollectionChanged(object instance, string propertyName, object collection, NotifyCollectionChangedEventArgs e)
        {
            var root = RootOf(instance);
            var list = collection as IList;
            if (root == null || root.IsUndoingOrRedoing || list == null || e == null)
                return;
            string description = "Collection of " + propertyName + " changed";
            if (e.OldItems != null && e.Action != NotifyCollectionChangedAction.Add)
                for (int i = e.OldItems.Count - 1; i >= 0; i--)
                    root.AddChange(new CollectionRemoveChange(instance, propertyName, list, e.OldStartingIndex < 0 ? -1 : e.OldStartingIndex + i, e.OldItems[i]), description);
            if (e.NewItems != null && e.Action != NotifyCollectionChangedAction.Remove)
                for (int i = 0; i < e.NewItems.Count; i++)
                    root.AddChange(new CollectionAddChange(instance, propertyName, list, e.NewStartingIndex < 0 ? -1 : e.NewStartingIndex + i, e.NewItems[i]), description);
        }

        private static UndoRoot RootOf(object instance)
        {
            var supportsUndo = instance as ISupportsUndo;
            return supportsUndo == null ? null : UndoService.Current[supportsUndo.GetUndoRoot()];
        }
    }
}
