/*
 * Represents one node of a skeletal animation tree: each joint holds an image, an offset and
 * rotation relative to its parent, emitters and child joints. load and copy build the whole
 * subtree recursively, reading or copying emitters first and then children. draw, emitterCheck and
 * checkAimings walk the tree top-down, passing an accumulated position and rotation to each child.
 * Each joint rotates its own position by the incoming rotation plus offsetRotation, but passes on
 * only rotation plus the incoming rotation, so offsetRotation affects placement, not the
 * children's angle. The remaining methods are recursive queries or edits over the subtree: lookups
 * by id, mirroring, scaling, z changes and image replacement.
 */
using System;
using com.alrania.engine.adapters;
using com.alrania.engine.util;
using com.alrania.engine.gameobject.bulletscript;

namespace com.alrania.engine.gameobject.animation {

    public class Joint {

		/// <summary>
		/// Values for autoAimType; checkAimings acts on AIM_AT_MAIN, and AIM_NONE leaves rotation
		/// untouched.
		/// </summary>
		public const int AIM_NONE = 0;
		public const int AIM_AT_MAIN = 1;
		public const int AIM_AT_CLOSEST_ENEMY = 2;
		/// <summary>
		/// load does not read autoAimType or autoAimSpeed; they are set through checkAndSetAim or
		/// carried over by copy.
		/// </summary>
		public int autoAimType;
		public int autoAimSpeed;

        public String id;
		
        /** The image that this joint contains */
        public AnimatedImage image;

        /** The pivot of the image inside the joint */
        public float imagePivotX, imagePivotY;

        /// <summary>
        /// Added to the image's drawn angle in both draw branches, and to the emitters' angle, but
        /// never passed down to children.
        /// </summary>
        public float imagePivotRotation;

        /** The position of the joint. In some form this can be said to be relative its mother or parent. */
        public V2 position;

        /** The rotation of the joint. In some form this can be said to be relative its mother or parent. */
        public float rotation;

        /// <summary>
        /// Sign factors handed to the image draw; mirrorX and mirrorY flip them, so loaded values
        /// of 1 or -1 toggle between those two.
        /// </summary>
        public int imageMirrorX = 1;
        public int imageMirrorY = 1;

        /// <summary>
        /// When false, draw ignores the accumulated and own rotation for the image and uses only
        /// imagePivotRotation, though children are still rotated.
        /// </summary>
        public bool shouldRotateImageWithRotation = false;

        /** The mother or parent of this joint. If there is no mother this variable should be null.*/
        public Joint mother;

        /** The children of this joint */
        public Joint[] children;

        /** The emitters of this joint */
        public Emitter[] emitters;
		
		/** Determines the priority of this joint. Higher value means drawn above joints with smaller values */
		public float priority;
        /// <summary>
        /// Rotates only this joint's position vector before it is added to the parent's point; it
        /// is not part of the angle given to children.
        /// </summary>
        public float offsetRotation;

        /// <summary>
        /// Multiplied with the object-wide scale in draw; the scale method changes positions, not
        /// these factors.
        /// </summary>
        public float scaleX;
        public float scaleY;
		
		/** The alpha of this joint */
		public float alpha = 1.0f;

        public bool selected;
        public bool jointSelected;
        /// <summary>
        /// Read from the stream and copied, but not used by any method here.
        /// </summary>
        public int interpolation;


        /// <summary>
        /// Per-joint scratch vector reused by draw, emitterCheck and checkAimings. Because each
        /// child has its own, recursing into children does not overwrite the value the parent loop
        /// reads.
        /// </summary>
        private V2 tmpVector;
		
		public Joint() {
		    tmpVector = new V2();
        }

        /**
		 * Loads this joint with information from the specified stream.<br/>
		 * 
		 * Note: If a joint has no parent (mother), it is assumed to only have children. This could simply be changed.
		 * 
		 * @param istream The stream to load from.
		 * @param mother The mother of this joint
		 * @param imageCollection The image collection that contains the images for this joint.
		 * @param gameObjectPropertiesCollection The properties of the game objects that is to be created by the emitters of this joint.
		 */
        public void load(Stream istream, Joint mother, AnimatedImageCollection imageCollection, GameObjectPropertiesCollection gameObjectPropertiesCollection, BulletPatternSequenceCollection bulletPatternSequenceCollection) {
            // The stream is read strictly in field order, then emitters, then children, so the
            // file stores the tree depth-first; reading one value out of order would shift every
            // later field.
            this.mother = mother;

            // get the id of this joint
            this.id = istream.readString();

            // get the image filename of this joint and retrieve it from the imageCollection
            String imageName = istream.readString();
            // "-" and "null" both mean no image, and getNullImage is used so draw can call
            // image.draw without a null check.
            if (!"-".Equals(imageName) && !"null".Equals(imageName)) {
                // A name containing "_a0" is fetched as an animation instead of a single image.
                if (StaticHolder.stringFunctions.contains(imageName, "_a0")) {
                    this.image = imageCollection.getAnimation(imageName);
                } else {
                    this.image = imageCollection.getImage(imageName);
                }
            } else {
                this.image = imageCollection.getNullImage();
            }

            // get pivot of the image
            this.imagePivotX = istream.readFloat();
            this.imagePivotY = istream.readFloat();

            // get imageRotation
            this.imagePivotRotation = istream.readFloat();

            // get its position
            this.position = new V2();
            this.position.x = istream.readFloat();
            this.position.y = istream.readFloat();

            // get its rotation
            this.offsetRotation = istream.readFloat();

            // get its scale
            this.scaleX = istream.readFloat();
            this.scaleY = istream.readFloat();

            /* get whether it should rotate around itself or around its mother or sibblings */
            int i = istream.readInt();
            // Stored as an int; only 1 turns rotation-with-image on, any other value turns it off.
            this.shouldRotateImageWithRotation = (i == 1);
            this.rotation = istream.readFloat();

            // get the priority of this joint
            this.priority = istream.readFloat();

            this.imageMirrorX = istream.readInt();
            this.imageMirrorY = istream.readInt();

            // get the alpha
            this.alpha = istream.readFloat();
            this.interpolation = istream.readInt();

            // get the emitters
            int numEmitters = istream.readInt();
            // Counts come straight from the stream; a count of zero yields an empty array, which
            // the loops elsewhere handle without special cases.
            this.emitters = new Emitter[numEmitters];
            for (int a = 0; a < numEmitters; a++) {
                this.emitters[a] = new Emitter();
                this.emitters[a].load(istream, gameObjectPropertiesCollection, bulletPatternSequenceCollection);
            }

            // get the children
            int numChildren = istream.readInt();
            this.children = new Joint[numChildren];
            for (int a = 0; a < numChildren; a++) {
                Joint child = new Joint();
                // Children are loaded with this joint as their mother, recursing until leaf joints
                // report zero children.
                child.load(istream, this, imageCollection, gameObjectPropertiesCollection, bulletPatternSequenceCollection);
                this.children[a] = child;
            }
        }

        /// <summary>
        /// accX, accY and accRotation are the parent's world point and rotation; the root is called
        /// with the object's own values. galpha and scale apply to the whole tree, while z is added
        /// to each joint's priority to set its draw depth.
        /// </summary>
        public void draw(float accX, float accY, float accRotation, int frameTime, float r, float g, float b, float galpha, V2 scale, bool objectHitOverlayEffect, float z) {
            this.tmpVector.x = this.position.x;
            this.tmpVector.y = this.position.y;
            // Turns the local offset into the parent's frame before adding it to the accumulated
            // point.
            this.tmpVector.rotate(accRotation + this.offsetRotation);

            if (this.shouldRotateImageWithRotation) {
                this.image.draw(accX + this.tmpVector.x,
                                accY + this.tmpVector.y,
                                this.imagePivotX, this.imagePivotY,
                                this.rotation + accRotation + this.imagePivotRotation,
                                this.imageMirrorX, this.imageMirrorY,
                                galpha*this.alpha, this.scaleX*scale.x, this.scaleY*scale.y, this.priority + z, frameTime, r, g, b, objectHitOverlayEffect);
            } else {
                this.image.draw(accX + this.tmpVector.x,
                                accY + this.tmpVector.y,
                                this.imagePivotX, this.imagePivotY,
                                this.imagePivotRotation,
                                this.imageMirrorX, this.imageMirrorY,
                                galpha*this.alpha, this.scaleX*scale.x, this.scaleY*scale.y, this.priority + z, frameTime, r, g, b, objectHitOverlayEffect);
            }

            for (int a = 0; a < this.children.Length; a++) {
                // Children receive this joint's point and the accumulated rotation plus
                // this.rotation, but not offsetRotation or imagePivotRotation.
                this.children[a].draw(accX + this.tmpVector.x, accY + this.tmpVector.y,
                                      this.rotation + accRotation, frameTime, r, g, b, galpha, scale, objectHitOverlayEffect, z);
            }
        }

        /// <summary>
        /// Makes this joint a copy of the given one and attaches it to mother. Position, emitters
        /// and children are rebuilt as new objects, while the image reference is assigned as it is,
        /// so mirroring or scaling the copy leaves the source tree's positions unchanged.
        /// </summary>
        public void copy(Joint copy, Joint mother) {
            this.mother = mother;
            this.id = copy.id;
            this.image = copy.image;
            this.imagePivotX = copy.imagePivotX;
            this.imagePivotY = copy.imagePivotY;
            this.imagePivotRotation = copy.imagePivotRotation;
            this.position = new V2();
            this.position.x = copy.position.x;
            this.position.y = copy.position.y;
            this.offsetRotation = copy.offsetRotation;
            this.scaleX = copy.scaleX;
            this.scaleY = copy.scaleY;
            this.shouldRotateImageWithRotation = copy.shouldRotateImageWithRotation;
            this.rotation = copy.rotation;
            this.priority = copy.priority;
            this.imageMirrorX = copy.imageMirrorX;
            this.imageMirrorY = copy.imageMirrorY;
            this.alpha = copy.alpha;
            this.interpolation = copy.interpolation;
            this.autoAimSpeed = copy.autoAimSpeed;
            this.autoAimType = copy.autoAimType;

            int numEmity = copy.emitters.Length;
            this.emitters = new Emitter[numEmity];
            for (int a = 0; a < numEmity; a++) {
                this.emitters[a] = new Emitter();
                this.emitters[a].copy(copy.emitters[a]);
            }

            int numChildren = copy.children.Length;
            this.children = new Joint[numChildren];
            for (int a = 0; a < numChildren; a++) {
                this.children[a] = new Joint();
                // Passing this as mother rebuilds the parent links inside the copied subtree.
                this.children[a].copy(copy.children[a], this);
            }
        }

        /// <summary>
        /// Depth-first, pre-order search: this joint first, then each child subtree in order,
        /// returning the first id match or null.
        /// </summary>
        public Joint getById(String searchId) {
            if (this.id.Equals(searchId)) {
                return this;
            }

            for (int a = 0; a < this.children.Length; a++) {
                Joint joint;
                if ((joint = this.children[a].getById(searchId)) != null) {
                    return joint;
                }
            }
            return null;
        }

        /// <summary>
        /// Mirrors the subtree about the vertical axis by negating x offsets, pivots and angles;
        /// calling it twice restores the original values. offsetRotation is left as it is.
        /// </summary>
        public void mirrorX() {
            this.rotation = -this.rotation;
            this.position.x = -this.position.x;
            this.imagePivotX = -this.imagePivotX;
            this.imagePivotRotation = -this.imagePivotRotation;
            this.imageMirrorX = -this.imageMirrorX;

            for (int a = 0; a < this.emitters.Length; a++) {
                this.emitters[a].mirrorX();
            }

            for (int a = 0; a < this.children.Length; a++) {
                this.children[a].mirrorX();
            }
        }

        /// <summary>
        /// Same as mirrorX but for the horizontal axis, negating the y values.
        /// </summary>
        public void mirrorY() {
            this.rotation = -this.rotation;
            this.position.y = -this.position.y;
            this.imagePivotY = -this.imagePivotY;
            this.imagePivotRotation = -this.imagePivotRotation;
            this.imageMirrorY = -this.imageMirrorY;

            for (int a = 0; a < this.emitters.Length; a++) {
                this.emitters[a].mirrorY();
            }

            for (int a = 0; a < this.children.Length; a++) {
                this.children[a].mirrorY();
            }
        }

        /// <summary>
        /// Counts the joints in the subtree by threading a running total: for a root with two leaf
        /// children called with 0, the root makes it 1 and the children return 2 and then 3.
        /// </summary>
        public int getNumberOfJoints(int numJoints) {
            numJoints++;
            for (int a = 0; a < this.children.Length; a++) {
                numJoints = this.children[a].getNumberOfJoints(numJoints);
            }

            return numJoints;
        }

        /// <summary>
        /// Walks the tree as draw does, giving each emitter this joint's world point and the angle
        /// rotation plus accumulated rotation plus imagePivotRotation, so emitters follow the
        /// image's visual angle.
        /// </summary>
        public void emitterCheck(int overrideType, float accX, float accY, float accRotation, int time,
                                 GameObjectManager gameObjectManager, GameObject createdBy) {
            this.tmpVector.x = this.position.x;
            this.tmpVector.y = this.position.y;
            this.tmpVector.rotate(accRotation + this.offsetRotation);

            for (int a = 0; a < this.emitters.Length; a++) {
                this.emitters[a].check(overrideType, accX + this.tmpVector.x, accY + this.tmpVector.y,
                                       this.rotation + accRotation + this.imagePivotRotation, time, gameObjectManager, createdBy);
            }

            // Recomputes the same offset before the child loop, so children get the point the
            // emitters used.
            this.tmpVector.x = this.position.x;
            this.tmpVector.y = this.position.y;
            this.tmpVector.rotate(accRotation + this.offsetRotation);

            for (int a = 0; a < this.children.Length; a++) {
                this.children[a].emitterCheck(overrideType, accX + this.tmpVector.x, accY + this.tmpVector.y,
                                              this.rotation + accRotation, time, gameObjectManager, createdBy);
            }
        }

        /// <summary>
        /// Minimum priority in the subtree, checked recursively; a single joint returns its own
        /// priority.
        /// </summary>
        public float getSmallestZ() {
            float smallestZ = this.priority;
            for (int a = 0; a < this.children.Length; a++) {
                float childSmallestZ = this.children[a].getSmallestZ();
                if (childSmallestZ < smallestZ) {
                    smallestZ = childSmallestZ;
                }
            }

            return smallestZ;
        }

        /// <summary>
        /// Divides every priority in the subtree by z, keeping their order when z is positive.
        /// </summary>
        public void divZ(float z) {
            this.priority = this.priority / z;

            for (int a = 0; a < this.children.Length; a++) {
                this.children[a].divZ(z);
            }
        }

        public void addToZ(float z) {
            this.priority = this.priority + z;

            for (int a = 0; a < this.children.Length; a++) {
                this.children[a].addToZ(z);
            }
        }

        /// <summary>
        /// Gives every joint in the subtree the same priority, which removes their relative draw
        /// order.
        /// </summary>
        public void setZ(float z) {
            this.priority = z;

            for (int a = 0; a < this.children.Length; a++) {
                this.children[a].setZ(z);
            }
        }

        /// <summary>
        /// Maximum priority in the subtree, the counterpart of getSmallestZ.
        /// </summary>
        public float getLargestZ() {
            float largestZ = this.priority;
            for (int a = 0; a < this.children.Length; a++) {
                float childSmallestZ = this.children[a].getLargestZ();
                if (childSmallestZ > largestZ) {
                    largestZ = childSmallestZ;
                }
            }

            return largestZ;

        }

        /// <summary>
        /// Scales only the offsets between joints; image size comes from scaleX and scaleY together
        /// with the scale argument passed to draw.
        /// </summary>
        public void scale(V2 scale) {
            this.position.x *= scale.x;
            this.position.y *= scale.y;

            for (int a = 0; a < this.children.Length; a++) {
                this.children[a].scale(scale);
            }
        }

        /// <summary>
        /// x, y and rotation are the parent's accumulated point and angle. For AIM_AT_MAIN the
        /// angle is taken from gameObjectManager at (x, y), and this.rotation is set to that angle
        /// minus the incoming rotation, so that this.rotation plus the accumulated rotation in draw
        /// equals the aim angle. Children then inherit that aim angle.
        /// </summary>
        public void checkAimings(float x, float y, float rotation, GameObjectManager gameObjectManager) {
            this.tmpVector.x = this.position.x;
            this.tmpVector.y = this.position.y;
            this.tmpVector.rotate(rotation + this.offsetRotation);
            float aimRotation = this.rotation + rotation;

            if (this.autoAimType != Joint.AIM_NONE) {
                if (this.autoAimType == Joint.AIM_AT_MAIN) {
                    aimRotation = gameObjectManager.getAngleToClosestMainScreenSpace(x, y);
                    this.rotation = aimRotation - rotation;
                }
            }

            for (int a = 0; a < this.children.Length; a++) {
                this.children[a].checkAimings(x + this.tmpVector.x, y + this.tmpVector.y, aimRotation,
                                              gameObjectManager);
            }
        }

        /// <summary>
        /// Sets the aim type on the first joint whose id matches and stops descending there; the
        /// search keeps going through the other child subtrees.
        /// </summary>
        public void checkAndSetAim(String jointName, int aimType) {
            if (this.id.Equals(jointName)) {
                this.autoAimType = aimType;
                return;
            }

            for (int a = 0; a < this.children.Length; a++) {
                this.children[a].checkAndSetAim(jointName, aimType);
            }
        }

        /// <summary>
        /// Forwards to each joint's image, so every joint in the subtree gets the same oldImageName
        /// and newImage pair.
        /// </summary>
        public void replaceAllImages(String oldImageName, Image2D newImage) {
            this.image.replaceImage(oldImageName, newImage);

            for (int a = 0; a < this.children.Length; a++) {
                this.children[a].replaceAllImages(oldImageName, newImage);
            }
        }
    }
}
