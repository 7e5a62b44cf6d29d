/*
 * Holds the validator's shared state and the node types of its results tree: a resource manager
 * for test text, two static queues of found text, and a base node whose child list is created on
 * first read. ResultsTreeItem adds nothing to that base, while ResultsTreeTest adds public strings
 * for a test's description, page, reference, value and image.
 */
using System.Collections.ObjectModel;
using System.Media;
using System.Resources;
using System.Runtime.Remoting.Messaging;
using System.Windows;
using Validation.Utilities;

namespace Validation
{
    public class pdfUAValidator
    {
        /// <summary>
        /// Resource for test description and title
        /// </summary>
        public ResourceManager resourceManager;

        /// <summary>
        /// Alternative texts found, and the texts found otherwise, in the order they were found.
        /// </summary>
        internal static DQueue alt_text;
        /// <summary>
        /// Read only when alt_text is null, because FakeXmlReportGenerator takes one queue, not
        /// both.
        /// </summary>
        internal static DQueue stoExt;

        // base class for ResultsTreeItem and ResultsTreeTest
        public class ResultsTreeItemBase
        {
            protected string testValue;
            protected string description;
            protected ObservableCollection<ResultsTreeItemBase> children;
            public bool HasChildren { get; set; }

            public ResultsTreeItemBase() { }

            public void SetDescription(string description)
            {
                this.description = description;
            }

            public void SetTestValue(string testValue)
            {
                this.testValue = testValue;
            }

            public string GetTestValue()
            {
                return testValue;
            }

            public ObservableCollection<ResultsTreeItemBase> Children { 
                get
                {
                    // Created on first read, so a node with no children allocates nothing until
                    // Children is used; HasChildren is set on its own and is not updated from this
                    // list.
                    if (children == null)
                        children = new ObservableCollection<ResultsTreeItemBase>();
                    return children;
                    } 
            }
        }

        //define an object to store validation results
        public class ResultsTreeItem : ResultsTreeItemBase
        {
            public ResultsTreeItem()
            {
            }
        }
        public class ResultsTreeTest : ResultsTreeItemBase
        {
            private bool initialized = false;

            public string test_description { get; set; }
            public string page_number { get; set; }
            public string pageref_number { get; set; }
            /// <summary>
            /// This is separate from the base class's testValue field, which SetTestValue and
            /// GetTestValue use, so setting one leaves the other unchanged.
            /// </summary>
            public string test_value { get; set; }
            public string image_source { get; set; }

            public ResultsTreeTest()
            {
            }

        }
    }
}
