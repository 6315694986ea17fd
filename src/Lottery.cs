/*
 * Picks an index or a value at random from weights given as percentages out of 100, with overloads
 * that fall back to a default value or split 100 evenly across the values.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class Lottery
{
	Random _random;
	
	public Lottery() : this(new Random()) {}
	
	public Lottery(Random random)
	{
		_random = random;
	}
	
	public int ChooseOne(IList<float> probabilities)
	{
		float probability = (float)(_random.NextDouble() * 100.0);
		for (int i=0;i<probabilities.Count;i++)
		{
			probability -= probabilities[i];
			// Subtracts each weight from a roll in [0, 100). A roll of 55 with weights 30 and 40
			// returns index 1, and a roll above the total of the weights returns -1.
			if (probability < 0.0f)
			{
				return i;
			}
		}
		return -1;
	}
	
	public T ChooseOne<T>(IList<T> values, IList<float> probabilities, Func<T> defaultValue)
	{
		int index = ChooseOne(probabilities);
		if (index >= 0 && index < values.Count)
		{
			return values[index];
		}
		
		return defaultValue();
	}
	
	public T ChooseOne<T>(IList<T> values, IList<float> probabilities)
	{
		return ChooseOne(values, probabilities, ()=>{return default(T);});
	}
	
	public T ChooseOne<T>(IList<T> values, Func<T> defaultValue)
	{
		List<float> probabilities = new List<float>();
		
		float sum = 0.0f;
		float probability = 100.0f/values.Count;
		for (int i=0;i<values.Count-1;i++)
		{
			probabilities.Add(probability);
			sum += probability;
		}
		// The last share takes the remainder, so the shares sum to 100 despite float rounding.
		probabilities.Add(100.0f - sum);
		
		return ChooseOne(values, probabilities, defaultValue);
	}
	
	public T ChooseOne<T>(IList<T> values)
	{
		return ChooseOne(values, ()=>{return default(T);});
	}
}
