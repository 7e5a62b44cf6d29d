/*
 * Publicly exposes the base locker's protected page acquire and release steps, letting callers
 * move one locker between pages of a document and choose whether pending content edits are
 * committed.
 */
using System;
using CyviDor.Acrobat.Sdk.Functions;

namespace CyviDor.Model.Impl.Common
{
	public class PDPageContentLocker : BaseModelPageContentLocker
	{
		public PDPageContentLocker(IInternalModel model) : this(model.GetPDDoc(), model.GetPluginExtension())
		{
		}

		public PDPageContentLocker(nint pdDoc, nint pluginExtension) : base(pdDoc, pluginExtension)
		{
		}

		/// <summary>
		/// Re-acquiring the page already held does nothing; otherwise the previously held page is
		/// released first.
		/// </summary>
		public void Acquire(int pageNum, bool commitLastAcquiredPDEContent)
		{
			DoAcquire(pageNum, commitLastAcquiredPDEContent);
		}

		public void Release(bool commitLastAcquiredPDEContent)
		{
			DoRelease(commitLastAcquiredPDEContent);
		}
	}
}
