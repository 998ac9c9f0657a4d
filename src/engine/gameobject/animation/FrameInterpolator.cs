/*
 * Computes the pose shown between two keyframes by blending a joint tree toward the next frame's
 * tree. The blend amount comes from the interpolation that the current frame's joint names, so the
 * blend curve can differ from joint to joint. Results are written into the view joint, and
 * children are matched by id and handled recursively.
 */
namespace com.alrania.engine.gameobject.animation
{
	using com.alrania.engine.gameobject.animation.interpolations;

	public class FrameInterpolator
	{
		private InterpolationCollection interpolationCollection;
		
		public FrameInterpolator(InterpolationCollection interpolationCollection){
			this.interpolationCollection = interpolationCollection;
		}
		
	    public void animateJoint(Joint viewJoint, Joint thisFrameJoint, Joint destinationFrameJoint, int timeIntoFrame, int totalFrameTime)
		{
	        // The interpolation is looked up from the current frame's joint, not the
	        // destination's, and its multiplier scales every blended field below.
	        float mul = this.interpolationCollection.interpolation(thisFrameJoint.interpolation).getMultiplier(timeIntoFrame, totalFrameTime);

	        // Each field is start + (end - start) * mul; for example a rotation going from 10 to
	        // 30 with mul 0.25 becomes 15.
	        viewJoint.rotation = thisFrameJoint.rotation + (destinationFrameJoint.rotation - thisFrameJoint.rotation) * mul;
			viewJoint.imagePivotRotation = thisFrameJoint.imagePivotRotation + (destinationFrameJoint.imagePivotRotation - thisFrameJoint.imagePivotRotation) * mul;
			viewJoint.offsetRotation = thisFrameJoint.offsetRotation + (destinationFrameJoint.offsetRotation - thisFrameJoint.offsetRotation) * mul;

	        viewJoint.imagePivotX = thisFrameJoint.imagePivotX + (destinationFrameJoint.imagePivotX - thisFrameJoint.imagePivotX) * mul;
			viewJoint.imagePivotY = thisFrameJoint.imagePivotY + (destinationFrameJoint.imagePivotY - thisFrameJoint.imagePivotY) * mul;

	        viewJoint.position.x = thisFrameJoint.position.x + (destinationFrameJoint.position.x - thisFrameJoint.position.x) * mul;
	        viewJoint.position.y = thisFrameJoint.position.y + (destinationFrameJoint.position.y - thisFrameJoint.position.y) * mul;

	        viewJoint.scaleX = thisFrameJoint.scaleX + (destinationFrameJoint.scaleX - thisFrameJoint.scaleX) * mul;
	        viewJoint.scaleY = thisFrameJoint.scaleY + (destinationFrameJoint.scaleY - thisFrameJoint.scaleY) * mul;

	        viewJoint.alpha = thisFrameJoint.alpha + (destinationFrameJoint.alpha - thisFrameJoint.alpha) * mul;

	        // Priority is blended like any other number, so it can take fractional values partway
	        // through a frame.
	        viewJoint.priority = thisFrameJoint.priority + (destinationFrameJoint.priority - thisFrameJoint.priority) * mul;

	        // Mirror flags are not blended; they keep the current frame's value until the next
	        // frame starts.
	        viewJoint.imageMirrorX = thisFrameJoint.imageMirrorX;
	        viewJoint.imageMirrorY = thisFrameJoint.imageMirrorY;

	        // The loop follows the current frame's children, and a child is only updated when the
	        // same id exists in both the destination frame and the view tree; otherwise that view
	        // joint keeps its old values.
	        for(int i=0;i<thisFrameJoint.children.Length;i++){
				Joint df = destinationFrameJoint.getById(thisFrameJoint.children[i].id);
		        Joint p = viewJoint.getById(thisFrameJoint.children[i].id);
				
				if(p != null && df != null)
					this.animateJoint(p, thisFrameJoint.children[i], df, timeIntoFrame, totalFrameTime);
			}
	    }
	}
}
