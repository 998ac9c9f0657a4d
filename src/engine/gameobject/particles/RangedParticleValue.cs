/*
 * Reads a min and max particle value from text rows, optionally after an on/off row, and produces
 * random values between the two bounds.
 */
using System;
using com.alrania.engine.adapters;
using com.alrania.engine.gameobject.particles;

namespace com.alrania.engine.gameobject.particles
{
	public class RangedParticleValue
	{
			public bool active = true;
			ParticleValue activePv;
			
			ParticleValue lowMin;
			ParticleValue lowMax;
			public RangedParticleValue()
			{
				activePv = new ParticleValue();
				lowMin = new ParticleValue();
				lowMax = new ParticleValue();
			}
			/// <summary>
			/// Returns the next unread row index so calls can be chained; when the on/off row reads
			/// false, it stops after that single row.
			/// </summary>
			public int load(String[] rows, int index, bool readActive)
			{
				if (readActive)
				{
					activePv.load(rows[index++]);
					if (!activePv.isTrue())
					{
						active = false;
						return index;
					}
				}
				lowMin.load(rows[index++]);
				lowMax.load(rows[index++]);
				return index;
			}
			public float newLowValue()
			{
				// Linear pick between the bounds: min 2, max 6 and a random 0.25 give 3.
				return lowMin.getValue() + (lowMax.getValue() - lowMin.getValue()) * (float)StaticHolder.math.random();	
			}
			public float getLowValue()
			{
				return lowMin.getValue();	
			}
			public float getHiValue()
			{
				return lowMax.getValue();	
			}
	}
}
