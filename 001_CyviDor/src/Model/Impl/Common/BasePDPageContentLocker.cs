using System;
using System.Collections;
using CyviDor.Acrobat.Sdk.Functions;
using CyviDor.Acrobat.Sdk.Structs;

namespace CyviDor.Model.Impl.Common
{
	/// <summary>
	/// Holds at most one acquired page at a time; a page number of -1 marks the released state, and
	/// all page handles are reset together when released.
	/// </summary>
	public abstract class BasePDPageContentLocker
	{
		private int currentAcquiredPageNum = -1;
		protected static OPAQUE_64_BITS COS_NULL = CosLayer.CosNewNull();
		private nint pluginExtension;
		private nint pdDoc;
		private nint pdPage = InternalModelUtil.NULL;
		private nint pagePdeContent = InternalModelUtil.NULL;
		private OPAQUE_64_BITS pageCosObj = COS_NULL;
		private readonly IDictionary acquiredParentFormXObjPdeContents = new Hashtable();

		public int CurrentAcquiredPageNum
		{
			get
			{
				return currentAcquiredPageNum;
			}
		}

		public nint PluginExtension
		{
			get
			{
				return pluginExtension;
			}
		}

		public nint PdDoc
		{
			get
			{
				return pdDoc;
			}
		}

		public nint PdPage
		{
			get
			{
				return pdPage;
			}
		}

		public nint PagePdeContent
		{
			get
			{
				// Page content is acquired lazily, on first read, and only while a page is held;
				// before acquisition this getter returns the null handle.
				if (this.pagePdeContent == InternalModelUtil.NULL)
				{
					if (IsAcquired())
					{
						this.pagePdeContent = PDLayer.PDPageAcquirePDEContent(pdPage, pluginExtension);
					}
				}
				return pagePdeContent;
			}
		}

		public OPAQUE_64_BITS PageCosObj
		{
			get
			{
				return pageCosObj;
			}
		}

		public IDictionary AcquiredParentFormXObjPdeContents
		{
			get
			{
				return acquiredParentFormXObjPdeContents;
			}
		}

		protected BasePDPageContentLocker(IInternalModel model) : this(model.GetPDDoc(), model.GetPluginExtension())
		{
		}

		protected BasePDPageContentLocker(nint pdDoc, nint pluginExtension)
		{
			this.pluginExtension = pluginExtension;
			this.pdDoc = pdDoc;
		}

		/// <summary>
		/// Call this method when you need to modify the content of the page.
		/// </summary>
		/// <returns>true if the page is indeed acquired</returns>
		public bool EnsurePagePdeContentIsAcquired()
		{
			// Reading PagePdeContent triggers the lazy acquisition, so this call is what puts the
			// page into the write-acquired state.
			return PagePdeContent != InternalModelUtil.NULL;
		}

		/// <summary>
		/// Determines if the page current associated with this locker has been "write-acquired", i.e.
		/// if the page "PageContent" has been acquired, which requires that you intend to write to the page.
		/// </summary>
		/// <returns>true if the page has been write-acquired.</returns>
		public bool IsPagePdeContentAcquired()
		{
			// Reads the field directly, unlike EnsurePagePdeContentIsAcquired, so it never
			// acquires content as a side effect.
			return pagePdeContent != InternalModelUtil.NULL;
		}

		public bool IsAcquired()
		{
			return currentAcquiredPageNum != -1;
		}

		protected virtual void DoAcquire(int pageNum, bool commitLastAcquiredPDEContent)
		{
			// Acquiring the page already held is a no-op; the commit flag then has no effect and
			// pending content stays uncommitted.
			if (currentAcquiredPageNum != pageNum)
			{
				// The previous page, with its form and page content, must be released before the
				// new page handle overwrites the fields.
				DoRelease(commitLastAcquiredPDEContent);
				this.pdPage = PDLayer.PDDocAcquirePage(pdDoc, pageNum);
				this.pageCosObj = PDLayer.PDPageGetCosObj(pdPage);
				currentAcquiredPageNum = pageNum;
			}
		}

		protected virtual void DoRelease(bool commitLastAcquiredPDEContent)
		{
			if (IsAcquired())
			{
				// Nested form content is released before the page content that contains it.
				InternalModelUtil.ReleaseFormXObjPdeContent(acquiredParentFormXObjPdeContents.Values, commitLastAcquiredPDEContent);
				if (pagePdeContent != InternalModelUtil.NULL)
				{
					if (commitLastAcquiredPDEContent)
					{
						// The page content is written back only when committing; otherwise it is
						// released and the changes are discarded.
						PDLayer.PDPageSetPDEContent(pdPage, pluginExtension);
						PDLayer.PDPageNotifyContentsDidChangeEx(pdPage, 0);
					}
					PDLayer.PDPageReleasePDEContent(pdPage, pluginExtension);
				}
				// NOTE: we do NOT call PDPageReleaseCropBox(page) here on the assumption that we did NOT call PDPageAcquireCropBox, or for that
				// matter, any other PDPageAcquireXxxx methods that exist for other "boxes" such as TrimBox, ArtBox, BleedBox, ComputedMediaBox,
				// or LogicalMediaBox
				PDLayer.PDPageRelease(pdPage);
				// Every handle is reset so that IsAcquired and the lazy PagePdeContent getter
				// treat the locker as empty and can acquire again.
				currentAcquiredPageNum = -1;
				pdPage = InternalModelUtil.NULL;
				pagePdeContent = InternalModelUtil.NULL;
				pageCosObj = COS_NULL;
				acquiredParentFormXObjPdeContents.Clear();
			}
		}
	}
}
