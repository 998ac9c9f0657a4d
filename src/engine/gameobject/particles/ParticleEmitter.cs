/*
 * Holds one particle emitter's configuration, the ranged and timeline values read from text rows.
 * All per-instance state lives in a ParticleEmitterVariables passed to every call: the particle
 * pool, active flags, timers and sampled cycle values. init must run first to allocate the pool.
 * start or reset then begins a cycle through restart, which samples per-cycle values and builds a
 * bitmask of properties that change over a particle's life. Each update ages and moves active
 * particles, advances the delay and duration timers and emits new particles through
 * activateParticle, and draw renders the active slots.
 */
using com.alrania.engine.adapters;

namespace com.alrania.engine.gameobject.particles
{
    using Image2D = com.alrania.engine.adapters.Image2D;
    using System;
		
    public class ParticleEmitter
    {
       
        /// <summary>
        /// Bit flags that restart combines into variables.updateFlags; updateParticle recomputes a
        /// property only when its bit is set. Each is a distinct power of two, so they can be ORed
        /// and tested independently.
        /// </summary>
        private const int UPDATE_SCALE = 1;
        private const int UPDATE_ANGLE = 2;
        private const int UPDATE_ROTATION = 4;
        private const int UPDATE_VELOCITY = 8;
        private const int UPDATE_WIND = 16;
        private const int UPDATE_GRAVITY = 32;
        private const int UPDATE_TINT = 64;
        private String imageName;
        /// <summary>
        /// Image drawn for every particle. activateParticle reads its width and height, so it has
        /// to be set before any particle is emitted.
        /// </summary>
        private Image2D image;
        private RangedParticleValue delay = new RangedParticleValue();
        private RangedParticleValue duration = new RangedParticleValue();
        /// <summary>
        /// The low and high values of count become the minimum and maximum pool size in init.
        /// </summary>
        private RangedParticleValue count = new RangedParticleValue();
        private ScaledParticleValue emission = new ScaledParticleValue();
        private ScaledParticleValue life = new ScaledParticleValue();
        private ScaledParticleValue lifeOffset = new ScaledParticleValue();
        private ScaledParticleValue xOffset = new ScaledParticleValue();
        private ScaledParticleValue yOffset = new ScaledParticleValue();

        /// <summary>
        /// getShape code: 1 spawns along a line, 2 in a box centred on the spawn point, and any
        /// other value at the point itself.
        /// </summary>
        private ParticleValue spawnShape = new ParticleValue();
        private ScaledParticleValue spawnWidth = new ScaledParticleValue();
        private ScaledParticleValue spawnHeight = new ScaledParticleValue();
        private ScaledParticleValue scale = new ScaledParticleValue();
        private ScaledParticleValue velocity = new ScaledParticleValue();
        private ScaledParticleValue angle = new ScaledParticleValue();
        private ScaledParticleValue rotation = new ScaledParticleValue();
        private ScaledParticleValue wind = new ScaledParticleValue();
        private ScaledParticleValue gravity = new ScaledParticleValue();
        private GradientColorParticleValue tint = new GradientColorParticleValue();
        private ScaledParticleValue transparency = new ScaledParticleValue();
        private ParticleValue additive = new ParticleValue();
		
        private String name;

      

        public  ParticleEmitter()
        {
          
        }

        public void start(ParticleEmitterVariables variables)
        {
            // firstUpdate makes the first update after the delay emit one particle at once.
            // Clearing allowCompletion lets a continuous emitter restart when its duration runs
            // out.
            variables.firstUpdate = true;
            variables.allowCompletion = false;
            restart(variables);
        }

        public void reset(ParticleEmitterVariables variables)
        {
            // Zeroing emissionDelta drops earlier accumulated time, so no burst is emitted.
            // Setting durationTimer to duration makes restart's subtraction land on 0, e.g. 1000 -
            // 1000.
            variables.emissionDelta = 0;
            variables.durationTimer = variables.duration;
            variables.clearParticles();
            start(variables);
        }

        /// <summary>
        /// Only slots flagged active are drawn, each with the shared image and the given x, y and
        /// z.
        /// </summary>
        public void draw(ParticleEmitterVariables variables, float x, float y, float z)
        {
            Particle[] particles = variables.particles;
            for (int i = 0; i < particles.Length; i++)
            {
                if (variables.active[i])
                {
                    particles[i].draw(image, x, y, z);
                }
            }
        }

    /// <summary>
    /// Returns the part of the line after the position that getLastIndexOf reports for ':', with
    /// whitespace removed by removeWhitespaces.
    /// </summary>
    private string readstring(string line,string name)
    {
        int a = StaticHolder.stringFunctions.getLastIndexOf(":", line);
        a++;
        string b = StaticHolder.stringFunctions.getSubstring(a,line);
        line = StaticHolder.stringFunctions.removeWhitespaces(b);

        return line;
    }

        /// <summary>
        /// Parses one emitter from rows in a fixed order, starting at index. Each index++ between
        /// sections skips one row, and each load returns the row after its own data. The returned
        /// index points past the last row read, so a caller can go on to the next block. Moving,
        /// adding or dropping a section shifts every later read.
        /// </summary>
        public int read(string[] rows, int index)
        {
            name = readstring(rows[index++],"name");
            index++;
            index=delay.load(rows, index,true);
            index++;
            index = duration.load(rows, index, false);
            index++;
            index = count.load(rows, index, false);
            index++;
            index = emission.load(rows, index, false);
            index++;
            index = life.load(rows, index,false);
            index++;
            index = lifeOffset.load(rows, index, true);
            index++;
            index = xOffset.load(rows, index, true);
            index++;
            index = yOffset.load(rows, index, true);
            index++;
            spawnShape.load(rows[index++]);
            index++;
            index = spawnWidth.load(rows, index, false);
            index++;
            index = spawnHeight.load(rows, index,false);
            index++;
            index = scale.load(rows, index,false);
            index++;
            index = velocity.load(rows, index, true);
            index++;
            index = angle.load(rows, index, true);
            index++;
            index = rotation.load(rows, index, true);
            index++;
            index = wind.load(rows, index, true);
            index++;
            index = gravity.load(rows, index, true);
            index++;
            index = tint.load(rows, index);
            index++;
            index = transparency.load(rows, index, false);
            index++;

              // These rows are parsed and discarded only so that index stays aligned with the
              // layout.
              new ParticleValue().load(rows[index++]); // blend, deprecated.
              new ParticleValue().load(rows[index++]); // attached, deprecated.
              new ParticleValue().load(rows[index++]); // continuous, deprecated.
          
              additive.load(rows[index++]);
              new ParticleValue().load(rows[index++]); // behind, deprecated.

            return index;
        }

        public void setImageName(String imageName)
        {
            this.imageName = imageName;
        }

        public void setImage(Image2D image)
        {
            this.image = image;
        }

        /// <summary>
        /// Advances one instance by one step and returns false once a finished cycle may not
        /// restart. Particle motion scales with delta, while lifetimes, delay, duration and
        /// emission advance by a fixed deltaMillis per call.
        /// </summary>
        public bool update(float delta, ParticleEmitterVariables variables)
        {
            int deltaMillis = 16;

            bool[] active = variables.active;
            int activeCount = variables.activeCount;
            int i, n;
            // Particles are aged before emission, so slots freed here can be refilled in the same
            // call.
            for (i = 0, n = active.Length; i < n; i++)
            {
                if (active[i])
                    if (!updateParticle(variables.particles[i], delta, deltaMillis, variables))
                    {
                        active[i] = false;
                        activeCount--;
                    }
            }
            variables.activeCount = activeCount;

            // While the delay runs, existing particles still move, but nothing is emitted and the
            // duration timer stands still.
            if (variables.delayTimer < variables.delay)
            {
                variables.delayTimer += deltaMillis;
                return true;
            }

            if (variables.firstUpdate)
            {
                variables.firstUpdate = false;
                addParticle(variables);
            }

            // When the duration is used up, an emitter that is not continuous, or is allowed to
            // complete, reports false. Otherwise restart begins a new cycle and keeps any
            // overshoot in durationTimer.
            if (variables.durationTimer < variables.duration)
                variables.durationTimer += deltaMillis;
            else
            {
                if (!variables.continuous || variables.allowCompletion) return false;
                restart(variables);
            }

            variables.emissionDelta += deltaMillis;

            // Emission rate in particles per second, interpolated over the cycle by the emission
            // timeline at the fraction of duration elapsed.
            float emissionValue = variables.emission+variables.emissionDiff* emission.getScale(variables.durationTimer / (float)variables.duration);
            if (emissionValue > 0)
            {
                // The rate is turned into milliseconds per particle. Example: rate 50 gives 20; an
                // emissionDelta of 48 emits 2 (clamped to free slots), leaves 8 after subtracting
                // 40, and 8 % 20 stays 8.
                emissionValue = 1000 / emissionValue;
                if (variables.emissionDelta >= emissionValue)
                {
                    int emitCount = (int)(variables.emissionDelta / emissionValue);
                    emitCount = mathMin(emitCount, variables.maxParticleCount - activeCount);
                    variables.emissionDelta -= (int)(emitCount * emissionValue);
                    // The modulo keeps the leftover below one interval, so time for particles
                    // dropped by the clamp is not carried forward. With rate 50, delta 100 and one
                    // free slot, 1 particle is emitted and 80 % 20 = 0 remains.
                    variables.emissionDelta %= Math.Max(1, (int)emissionValue);
                    addParticles(emitCount,variables);
                }
            }

            // The pool is topped up to minParticleCount on every update, whatever the rate.
            if (activeCount < variables.minParticleCount)
                addParticles(variables.minParticleCount - activeCount,variables);

            return true;
        }

        /// <summary>
        /// Activates the first free slot, or does nothing when activeCount already equals
        /// maxParticleCount.
        /// </summary>
        public void addParticle(ParticleEmitterVariables variables)
        {
            int activeCount = variables.activeCount;
            if (activeCount == variables.maxParticleCount) return;
            bool[] active = variables.active;
            for (int i = 0, n = active.Length; i < n; i++)
                if (!active[i])
                {
                    activateParticle(i,variables);
                    active[i] = true;
                    variables.activeCount = activeCount + 1;
                    break;
                }
        }

        /// <summary>
        /// Activates up to count free slots, resuming each search after the slot last filled, so
        /// each array position is visited once. It adds the clamped count to activeCount, relying
        /// on activeCount matching the number of true flags so that enough free slots exist.
        /// </summary>
        public void addParticles(int count, ParticleEmitterVariables variables)
        {
            count = mathMin(count, variables.maxParticleCount - variables.activeCount);
            if (count == 0) return;
            bool[] active = variables.active;
            int index = 0, n = active.Length;
            for (int i = 0; i < count; i++)
                for (int ii = index; ii < n; ii++)
                    if (!active[ii])
                    {
                        activateParticle(ii,variables);
                        active[ii] = true;
                        index = ii + 1;
                        break;
                    }
            variables.activeCount += count;
        }

        private int mathMin(int a, int b)
        {
            if (a < b)
            {
                return a;
            }
            else
            {
                return b;
            }
        }

        /// <summary>
        /// Ages one particle by deltaMillis and returns false once its life reaches zero or less,
        /// leaving it unchanged so the caller can free the slot. Otherwise each flagged property
        /// becomes start + diff times its timeline scale at percent, the fraction of life elapsed:
        /// life 1000 with 250 left gives 0.75.
        /// </summary>
        private bool updateParticle(Particle particle, float delta, int deltaMillis,ParticleEmitterVariables variables)
        {
            int life = particle.currentLife - deltaMillis;
            if (life <= 0) return false;
            particle.currentLife = life;
            float percent = 1 - (float)particle.currentLife / particle.life;

            int updateFlags = variables.updateFlags;
            if ((updateFlags & UPDATE_SCALE) != 0)
                particle.setScale(particle.scale + particle.scaleDiff * scale.getScale(percent));

            if ((updateFlags & UPDATE_VELOCITY) != 0)
            {
                float velocityValue = (particle.velocity + particle.velocityDiff * velocity.getScale(percent)) * delta;

                float x, y;
                // With an animated angle the direction is recomputed each step; otherwise the cos
                // and sin cached at activation are used.
                if ((updateFlags & UPDATE_ANGLE) != 0)
                {
                    float angleValue = particle.angle + particle.angleDiff * angle.getScale(percent);
                    x = velocityValue * StaticHolder.math.cos(angleValue);
                    y = velocityValue * StaticHolder.math.sin(angleValue);
                    if ((updateFlags & UPDATE_ROTATION) != 0)
                    {
                        float rotationValue = particle.rotation + particle.rotationDiff * rotation.getScale(percent);
                        // Aligned particles add the travel angle, so their rotation follows the
                        // direction of motion.
                        if (variables.aligned) rotationValue += angleValue;
                        particle.setRotation(rotationValue);
                    }
                }
                else
                {
                    x = velocityValue * particle.angleCos;
                    y = velocityValue * particle.angleSin;
                    // With a fixed angle, alignment alone is enough to reapply rotation, so the
                    // added angle is kept.
                    if (variables.aligned || (updateFlags & UPDATE_ROTATION) != 0)
                    {
                        float rotationValue = particle.rotation + particle.rotationDiff * rotation.getScale(percent);
                        if (variables.aligned) rotationValue += particle.angle;
                        particle.setRotation(rotationValue);
                    }
                }

                // Wind pushes along x and gravity along y, each scaled by delta like the velocity.
                if ((updateFlags & UPDATE_WIND) != 0)
                    x += (particle.wind + particle.windDiff * wind.getScale(percent)) * delta;
                if ((updateFlags & UPDATE_GRAVITY) != 0)
                    y += (particle.gravity + particle.gravityDiff * gravity.getScale(percent)) * delta;

                particle.translate(x, y);
            }
            else if ((updateFlags & UPDATE_ROTATION) != 0)
                particle.setRotation(particle.rotation + particle.rotationDiff * rotation.getScale(percent));

            // Colour follows the tint timeline when it has more than one entry, and otherwise the
            // colour copied at activation. Alpha always comes from the transparency range.
            float[] tint;
            if ((updateFlags & UPDATE_TINT) != 0)
                tint = this.tint.getColor(percent);
            else
                tint = particle.tint;
            particle.setColor(tint[0], tint[1], tint[2], particle.transparency + particle.transparencyDiff * transparency.getScale(percent));

            return true;
        }

        /// <summary>
        /// Samples fresh per-particle values into a pooled particle. Emitter-level values such as
        /// life, spawn size and life offset are scaled by percent, the progress through the
        /// emitter's current duration. The particle's own timelines later use its life fraction
        /// instead.
        /// </summary>
        private void activateParticle(int index, ParticleEmitterVariables variables)
        {
            Particle particle = variables.particles[index];

            float percent = variables.durationTimer / (float)variables.duration;

            int updateFlags = variables.updateFlags;

            // Example: life 500, lifeDiff 300 and a life scale of 0.5 give 650 ms.
            particle.life = variables.life + (int)(variables.lifeDiff * life.getScale(percent));
            particle.currentLife = particle.life;

            // Velocity is sampled only when active. update moves particles only under
            // UPDATE_VELOCITY, which restart sets exactly when velocity is active.
            if (velocity.active)
            {
                particle.velocity = velocity.newLowValue();
                particle.velocityDiff = velocity.newHighValue();
                if (!velocity.isRelative()) particle.velocityDiff -= particle.velocity;
            }

            particle.angle = angle.newLowValue();
            particle.angleDiff = angle.newHighValue();
            if (!angle.isRelative()) particle.angleDiff -= particle.angle;

            // With an animated angle h stays 0, so aligned rotation below adds nothing at spawn.
            // With a fixed angle, the value at the start of the timeline is stored and its cos and
            // sin are cached for updateParticle.
            float h = 0;
            if ((updateFlags & UPDATE_ANGLE) == 0)
            {
                h = particle.angle + particle.angleDiff * angle.getScale(0);
                particle.angle = h;
                particle.angleCos = StaticHolder.math.cos(h);
                particle.angleSin = StaticHolder.math.sin(h);
            }
          
            // Scale values are divided by the image width: a sampled 64 on a 32-wide image gives a
            // scale of 2.
            float imageWidth = image.getWidth();
            particle.scale = scale.newLowValue() / imageWidth;
            particle.scaleDiff = scale.newHighValue() / imageWidth;
            if (!scale.isRelative()) particle.scaleDiff -= particle.scale;
            particle.setScale(particle.scale + particle.scaleDiff * scale.getScale(0));

            if (rotation.active)
            {
                particle.rotation = rotation.newLowValue();
                particle.rotationDiff = rotation.newHighValue();
                if (!rotation.isRelative()) particle.rotationDiff -= particle.rotation;
                float rotationValue = particle.rotation + particle.rotationDiff * rotation.getScale(0);
                if (variables.aligned) rotationValue += h;
                particle.setRotation(rotationValue);
            }

            if (wind.active)
            {
                particle.wind = wind.newLowValue(); 
                particle.windDiff = wind.newHighValue(); 
                if (!wind.isRelative()) particle.windDiff -= particle.wind;
            }
            if (gravity.active) { 
                particle.gravity = gravity.newLowValue(); particle.gravityDiff = gravity.newHighValue(); 
                if (!gravity.isRelative()) particle.gravityDiff -= particle.gravity;
            }

            particle.additive = additive.isTrue();

            // The tint array is allocated once per pooled particle and refilled with the
            // timeline's starting colour, so the particle never keeps the array returned by
            // getColor.
            float[] tint = particle.tint;
            if (tint == null)
                particle.tint = tint = new float[3];
            float[] temp = this.tint.getColor(0);
            tint[0] = temp[0];
            tint[1] = temp[1];
            tint[2] = temp[2];

            particle.transparency = transparency.newLowValue();
            // transparencyDiff is always high minus low, without the isRelative check used for the
            // other values.
            particle.transparencyDiff = transparency.newHighValue() - particle.transparency;

            float x = variables.x;
            if (xOffset.active) x += xOffset.newLowValue();
            float y = variables.y;
            if (yOffset.active) y += yOffset.newLowValue();

            // Shape 2 offsets the point by a random amount inside a box of width xx and height yy
            // centred on it, for random values between 0 and 1. Shape 1 picks a random point on
            // the segment towards (width, height), or straight along y when width is 0.
            switch (spawnShape.getShape())
            {
                case 2:
                    float xx = variables.spawnWidth + variables.spawnWidthDiff * spawnWidth.getScale(percent);
                    float yy = variables.spawnHeight + variables.spawnHeightDiff * spawnHeight.getScale(percent);

                        x += (float)StaticHolder.math.random() * xx - xx / 2;
                        y += (float)StaticHolder.math.random() * yy - yy / 2;

                    break;
                case 1:
                    float width = variables.spawnWidth + variables.spawnWidthDiff * spawnWidth.getScale(percent);
                    float height = variables.spawnHeight + variables.spawnHeightDiff * spawnHeight.getScale(percent);
                    if (width != 0)
                    {

                            float positionRatio = width * (float)StaticHolder.math.random();
                            x += positionRatio;
                            y += positionRatio * (height / width);
                    }
                    else
                    {

                            y += height * (float)StaticHolder.math.random();
                    }
                    break;
            }

            float imageHeight = image.getHeight();
            
                particle.setBounds(x, y, imageWidth, imageHeight);

            // A life offset pre-ages the particle with one update of offsetTime ms and a matching
            // delta in seconds. It is clamped to currentLife - 1 because updateParticle reports
            // death at zero: life 500 with an offset of 800 runs 499 and leaves 1 ms.
            int offsetTime = (int)(variables.lifeOffset + variables.lifeOffsetDiff * lifeOffset.getScale(percent));
            if (offsetTime > 0)
            {
                if (offsetTime >= particle.currentLife)
                    offsetTime = particle.currentLife - 1;
                updateParticle(particle, offsetTime / 1000f, offsetTime,variables);
            }
        }

        /// <summary>
        /// Starts a new cycle by sampling delay, duration, emission, life, life offset and spawn
        /// size, storing each diff as an absolute difference when the value is not relative.
        /// Subtracting the old duration from durationTimer keeps the overshoot from the previous
        /// cycle.
        /// </summary>
        private void restart(ParticleEmitterVariables variables)
        {
            variables.delay = delay.active ? delay.newLowValue() : 0;
            variables.delayTimer = 0;

            variables.durationTimer -= variables.duration;
            variables.duration = duration.newLowValue();

            variables.emission =(int) emission.newLowValue();
            variables.emissionDiff = (int)emission.newHighValue();
            if (!emission.isRelative()) variables.emissionDiff -= variables.emission;

            variables.life = (int)life.newLowValue();
            variables.lifeDiff = (int)life.newHighValue();
            if (!life.isRelative()) variables.lifeDiff -= variables.life;

            variables.lifeOffset = lifeOffset.active ? (int)lifeOffset.newLowValue() : 0;
            variables.lifeOffsetDiff = (int)lifeOffset.newHighValue();
            if (!lifeOffset.isRelative()) variables.lifeOffsetDiff -= variables.lifeOffset;

            variables.spawnWidth = spawnWidth.newLowValue();
            variables.spawnWidthDiff = spawnWidth.newHighValue();
            if (!spawnWidth.isRelative()) variables.spawnWidthDiff -= variables.spawnWidth;

            variables.spawnHeight = spawnHeight.newLowValue();
            variables.spawnHeightDiff = spawnHeight.newHighValue();
            if (!spawnHeight.isRelative()) variables.spawnHeightDiff -= variables.spawnHeight;

            // Angle and rotation are animated only when active and their timeline has more than
            // one entry. Scale and tint need only more than one entry, while velocity, wind and
            // gravity only need to be active.
            variables.updateFlags = 0;

            if (angle.active && angle.timeline.Length > 1) variables.updateFlags |= UPDATE_ANGLE;
            if (velocity.active) variables.updateFlags |= UPDATE_VELOCITY;
            if (scale.timeline.Length > 1) variables.updateFlags |= UPDATE_SCALE;
            if (rotation.active && rotation.timeline.Length > 1) variables.updateFlags |= UPDATE_ROTATION;
            if (wind.active) variables.updateFlags |= UPDATE_WIND;
            if (gravity.active) variables.updateFlags |= UPDATE_GRAVITY;
            if (tint.timeline.Length > 1) variables.updateFlags |= UPDATE_TINT;
        }

       /// <summary>
       /// Allocates the particle pool and active flags with maxParticleCount slots. It must run
       /// before start, update or draw, and calling it again discards any live particles.
       /// </summary>
       public void init(ParticleEmitterVariables variables)
       {
           variables.minParticleCount = (int)count.getLowValue();
           variables.maxParticleCount = (int)count.getHiValue();
           variables.active = new bool[variables.maxParticleCount];
           variables.activeCount = 0;

           variables.particles = new Particle[variables.maxParticleCount];
            for (int i = 0; i < variables.particles.Length; i++)
                variables.particles[i] = new Particle();
        }
    }
}
