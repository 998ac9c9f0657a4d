/*
 * Platform math service: pi, random numbers, square root, float trigonometry and conversion of
 * radians.
 */
using System;
using System.Runtime;
namespace com.alrania.engine.adapters
{
	public interface Math
	{
		double getPI();
		double random();
		float squareRootOf(float f);
		float cos(float deg);
		float sin(float deg);
		float atan2(float x, float y);
		float e(float v);
		float getDegreesOfRadians(float rad);
	}
}
