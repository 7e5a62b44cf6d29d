using System.Linq;
using CyviDor.Acrobat.Sdk.Structs;
using CyviDor.Acrobat.StructureValidator;
using Xunit;

namespace Tests.CyviDor
{
    // The integrity validator's form XObject tracker, fed as the validator feeds it while walking pages.
    public class FormXObjectTrackerTests
    {
        [Fact]
        public void FormInsideAHeadAndDrawnOnAnotherPage_CapturesBothHeadsAsShared()
        {
            var tracker = new FormXObjectTracker();
            OPAQUE_64_BITS outer = new OPAQUE_64_BITS { a = 1 }, inner = new OPAQUE_64_BITS { a = 2 };

            // Page 0 draws the outer form, which draws the inner one.
            tracker.AddHead(outer, 0);
            FormXObjectHead outerHead = tracker.heads.Values.Single();
            tracker.AddInstance(outerHead, outerHead.headInstance, inner);
            // Page 1 draws the inner form itself: AddHead reuses its instance as a head (the host
            // stand-in tells no two Cos objects equal, so the head is made here as AddHead makes it).
            tracker.heads[inner] = new FormXObjectHead(outerHead.headInstance.children.Single(), 1);

            var shared = tracker.GetSharedFormXObjectHeads();

            Assert.Equal(new[] { 0, 1 }, shared.Keys.OrderBy(page => page));
            Assert.Same(outerHead, shared[0].Keys.Single());
        }
    }
}
