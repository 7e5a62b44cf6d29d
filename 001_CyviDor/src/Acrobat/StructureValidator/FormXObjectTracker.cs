using CyviDor.Acrobat.Sdk.Functions;
using CyviDor.Acrobat.Sdk.Structs;
using CyviDor.Model;
using System;
using System.Collections.Generic;

namespace CyviDor.Acrobat.StructureValidator
{
	/// <summary>
	/// A form reached directly from a page; chain holds every instance reachable under it, and
	/// pages records each page that reuses it.
	/// </summary>
	public class FormXObjectHead
	{
		public FormXObjectInstance headInstance;
		public List<int> pages = new List<int>();
		public List<FormXObjectInstance> chain = new List<FormXObjectInstance>();

		public FormXObjectHead(FormXObjectInstance headInstance, int page)
		{
			this.headInstance = headInstance;
			pages.Add(page);
			// The constructor walks the whole current subtree, so an instance reused as a head
			// brings its already linked children into the chain.
			PopulateChain(headInstance);
		}

		/// <summary>
		/// A child already on this head's chain is skipped, so a form that contains itself ends the
		/// walk.
		/// </summary>
		private void PopulateChain(FormXObjectInstance instance)
		{
			chain.Add(instance);
			instance.chainHeads.Add(this);
			foreach (var child in instance.children)
			{
				if (!child.chainHeads.Contains(this)) PopulateChain(child);
			}
		}

		public bool HasStructParentsInChain()
		{
			foreach (var instance in chain)
			{
				// Zero counts as set; the Int32.MinValue default and the cleared value of -1 both
				// read as absent.
				if (instance.initialStructParentValue >= 0) return true;
			}
			return false;
		}

		public void ClearStructParentsInChain()
		{
			foreach (var instance in chain)
			{
				// Marks the value as absent, the same as never having one.
				instance.initialStructParentValue = -1;
			}
		}
	}

	public class FormXObjectInstance
	{
		public static OPAQUE_64_BITS COS_NULL = CosLayer.CosNewNull();

		public bool completed; // All children process completed
		public OPAQUE_64_BITS formCos;
		/// <summary>
		/// Int32.MinValue means not yet read, distinct from -1, which means cleared.
		/// </summary>
		public int initialStructParentValue = Int32.MinValue;
		public OPAQUE_64_BITS entryInTree = COS_NULL;
		public List<FormXObjectHead> chainHeads = new List<FormXObjectHead>();
		public List<FormXObjectInstance> children = new List<FormXObjectInstance>();

		public FormXObjectInstance(OPAQUE_64_BITS formCos)
		{
			this.formCos = formCos;
		}
	}

	public class FormXObjectTracker
	{
		public static readonly int HEAD_EXIST = 0;
		public static readonly int INSTANCE_EXIST = 1;
		public static readonly int INSTANCE_NEWLY_CREATED = 2;

		public readonly Dictionary<OPAQUE_64_BITS, FormXObjectHead> heads = 
			new Dictionary<OPAQUE_64_BITS, FormXObjectHead>();
		public readonly Dictionary<OPAQUE_64_BITS, FormXObjectInstance> instances = 
			new Dictionary<OPAQUE_64_BITS, FormXObjectInstance>();
		public readonly Dictionary<OPAQUE_64_BITS, bool> encounteredFormXObjCosObj =
			new Dictionary<OPAQUE_64_BITS, bool>();

		/// <summary>
		/// Returns HEAD_EXIST, INSTANCE_EXIST or INSTANCE_NEWLY_CREATED so the caller knows whether
		/// the subtree still needs walking.
		/// </summary>
		public int AddHead(OPAQUE_64_BITS formCosHead, int page)
		{
			if (heads.ContainsKey(formCosHead))
			{
				// Head already exists here; but do record reuse instance
				heads[formCosHead].pages.Add(page);
				// The same page can be added twice when a form is drawn twice on it.
				return HEAD_EXIST;
			}
			else if (instances.ContainsKey(formCosHead))
			{
				// Do not create a new head
				// Reuse instance as head
				heads[formCosHead] = new FormXObjectHead(instances[formCosHead], page);
				return INSTANCE_EXIST;
			}
			else
			{
				var newInstance = new FormXObjectInstance(formCosHead);
				var formXObjectHead = new FormXObjectHead(newInstance, page);
				heads[formCosHead] = formXObjectHead;
				instances[formCosHead] = newInstance;
				return INSTANCE_NEWLY_CREATED;
			}
		}

		/// <summary>
		/// Throws KeyNotFoundException when the head or parent was not registered first.
		/// </summary>
		public int AddInstance(OPAQUE_64_BITS formCosHead, OPAQUE_64_BITS formCosParent, OPAQUE_64_BITS formCosInstance)
		{
			return AddInstance(heads[formCosHead], instances[formCosParent], formCosInstance);
		}

		public int AddInstance(FormXObjectHead head, FormXObjectInstance immediateParentForm, OPAQUE_64_BITS formCos)
		{
			// Once a head or parent is marked completed its subtree is fixed, so later paths are
			// ignored and reported as existing.
			if (head.headInstance.completed || immediateParentForm.completed)
			{
				// Because we only walk the first encountered path, we cannot come back to
				// a different path with a different head.
				return INSTANCE_EXIST;
			}

			// Instance already created, or create a new one
			int retVal;
			FormXObjectInstance instance;

			if (instances.ContainsKey(formCos))
			{
				instance = instances[formCos];
				retVal = INSTANCE_EXIST;
			}
			else
			{
				instance = new FormXObjectInstance(formCos);
				instances[formCos] = instance;
				retVal = INSTANCE_NEWLY_CREATED;
			}

			// Connect both instance and system
			AddToChain(head, instance);

			// Add instance to children array in parent
			immediateParentForm.children.Add(instance);

			return retVal;
		}

		private static void AddToChain(FormXObjectHead head, FormXObjectInstance instance)
		{
			head.chain.Add(instance);
			instance.chainHeads.Add(head);
			foreach (var child in instance.children)
			{
				// A child already on this head's chain is skipped, so a form that reaches itself
				// ends the walk.
				if (!child.chainHeads.Contains(head)) AddToChain(head, child);
			}
		}

		// Shared forms are those that either
		// - have X heads in X different pages (replicated resources), or
		// - one instance reaching X heads in X different pages
		public Dictionary<int, Dictionary<FormXObjectHead, bool>> GetSharedFormXObjectHeads()
		{
			// Result maps a page number to the set of heads shared there; the bool is always true
			// and only marks membership.
			Dictionary<int, Dictionary<FormXObjectHead, bool>> capture = new Dictionary<int, Dictionary<FormXObjectHead, bool>>();

			// Consolidate the replicated heads
			foreach (var head in heads.Values)
			{
				if (head.pages.Count > 1)
				{
					Dictionary<FormXObjectHead, bool> formHeads;
					// The first page a head was seen on is used as the key.
					var page = head.pages[0];
					if (capture.ContainsKey(page))
					{
						formHeads = capture[page];
					}
					else
					{
						formHeads = new Dictionary<FormXObjectHead, bool>();
						capture[page] = formHeads;
					}
					formHeads[head] = true;
				}
			}

			// Consolidate the instances with more than 1 head reference
			Dictionary<int, Dictionary<FormXObjectHead, HashSet<FormXObjectInstance>>> checker =
				new Dictionary<int, Dictionary<FormXObjectHead, HashSet<FormXObjectInstance>>>();
			foreach (var instance in instances.Values)
			{
				// Instances reachable from only one head are not shared.
				if (instance.chainHeads.Count <= 1) continue;

				// Encountered a chain head instance with more than 1 head
				// - Collect head keyed by page
				// - Collect head keyed by head
				// - Collect head keyed by head instance
				foreach (var head in instance.chainHeads)
				{
					if (head.pages == null || head.pages.Count == 0) continue;

					var page = head.pages[0];
					if (!checker.TryGetValue(page, out var headChain))
					{
						headChain = new Dictionary<FormXObjectHead, HashSet<FormXObjectInstance>>();
						checker[page] = headChain;
					}

					if (!headChain.TryGetValue(head, out var headInstances))
					{
						headInstances = new HashSet<FormXObjectInstance>();
						headChain[head] = headInstances;
					}

					foreach (var chainHead in instance.chainHeads) headInstances.Add(chainHead.headInstance);
					// A head is captured only when a second distinct head instance joins its set
					// for that page.
					if (headInstances.Count <= 1) continue;

					// Found more than 1 chain head instance where there is only 1 head
					// We consider a head as a different instance when head.pages > 1

					if (!capture.TryGetValue(page, out var formHeads))
					{
						formHeads = new Dictionary<FormXObjectHead, bool>();
						capture[page] = formHeads;
					}
					formHeads[head] = true;
				}
			}

			return capture;
		}
	}

}
