/*
 * Holds working data for model changes. ChangeRecord carries an untyped list of split parts.
 * OriginalTaggedContainerCurrentElementsRun pairs a tag with a marked container and collects a run
 * of leaf elements that starts out empty.
 */
using System.Collections;
using LoggerLibrary;

namespace CyviDor.Model.Impl.Common.Modifier
{
	public class ChangeRecord
	{
        public System.Collections.IList splitParts;

        public  ChangeRecord()
		{
		}
	}
	
	
    public class OriginalTaggedContainerCurrentElementsRun {

        public readonly ITag currentTag;

        public readonly IMarkedContainer markedContainer;

        public System.Collections.IList leafModelElementsRun = new System.Collections.ArrayList();

        /// <summary>
        /// Set once in the constructor and not updated afterwards. It is true when the container's
        /// tag ID differs from the given tag's ID: IDs 7 and 7 give false, and 7 and 9 give true.
        /// </summary>
        public readonly bool hasChangedTags;

		public  OriginalTaggedContainerCurrentElementsRun(ITag currentTag, IMarkedContainer markedContainer)
		{
            ActionLogger.GetInstance.Log("CyviDor", "OriginalTaggedContainerCurrentElementsRun", "OriginalTaggedContainerCurrentElementsRun", "Begin");

            this.currentTag = currentTag;
            this.markedContainer = markedContainer;
            hasChangedTags = ! (markedContainer.GetTagID () == currentTag.GetID ());

            ActionLogger.GetInstance.Log("CyviDor", "OriginalTaggedContainerCurrentElementsRun", "OriginalTaggedContainerCurrentElementsRun", "Finish");
		}
    }
}
