using System;
using System.Collections.Generic;

/// <summary>
/// Marked Serializable, but Unity's serializer skips Dictionary fields, so only roads can persist
/// through it.
/// </summary>
[Serializable]
public class TileFormat
{
	public List<Road> roads;
	public Dictionary<int, List<Road>> roadsByFormat;

	public TileFormat(int formatNumber)
	{
		roads = new List<Road>();

		// The dictionary is rebuilt in full for each instance, and the roads set above are
		// replaced at the end. Each entry lists the roads of one tile format as pairs of corner
		// points in a 0..1 grid, and format 0 has no roads. Entries whose two points are equal,
		// such as format 1's (0,0) to (0,0), are single points, not segments.
		roadsByFormat = new Dictionary<int, List<Road>>
		{
			{
				0,
				new List<Road> { }
			},
			{
				1,
				new List<Road>
				{
				new Road(new float[2] { 0.0f, 0.0f }, new float[2] { 0.0f, 0.0f }) }
			},
			{
				2,
				new List<Road>
				{
					new Road(new float[2] { 0.0f, 0.0f }, new float[2] { 1.0f, 0.0f })
				}
			},
			{
				3,
				new List<Road>
				{
					new Road(new float[2] { 0.0f, 0.0f }, new float[2] { 1.0f, 0.0f }),
					new Road(new float[2] { 0.0f, 0.0f }, new float[2] { 0.0f, 1.0f })
				}
			},
			{
				4,
				new List<Road>
				{
					new Road(new float[2] { 0.0f, 0.0f }, new float[2] { 1.0f, 0.0f }),
					new Road(new float[2] { 1.0f, 0.0f }, new float[2] { 1.0f, 1.0f }),
					new Road(new float[2] { 0.0f, 1.0f }, new float[2] { 0.0f, 0.0f })
				}
			},
			{
				5,
				new List<Road>
				{
					new Road(new float[2] { 0.0f, 0.0f }, new float[2] { 1.0f, 0.0f }),
					new Road(new float[2] { 1.0f, 0.0f }, new float[2] { 1.0f, 1.0f }),
					new Road(new float[2] { 0.0f, 1.0f }, new float[2] { 0.0f, 0.0f }),
					new Road(new float[2] { 0.0f, 1.0f }, new float[2] { 1.0f, 1.0f })
				}
			},
			{
				6,
				new List<Road>
				{
					new Road(new float[2] { 0.0f, 0.0f }, new float[2] { 1.0f, 0.0f }),
					new Road(new float[2] { 0.0f, 0.0f }, new float[2] { 0.0f, 1.0f }),
					new Road(new float[2] { 1.0f, 1.0f }, new float[2] { 1.0f, 1.0f })
				}
			},
			{
				7,
				new List<Road>
				{
					new Road(new float[2] { 0.0f, 0.0f }, new float[2] { 1.0f, 0.0f }),
					new Road(new float[2] { 0.0f, 1.0f }, new float[2] { 1.0f, 1.0f })
				}
			},
			{
				8,
				new List<Road>
				{
					new Road(new float[2] { 0.0f, 0.0f }, new float[2] { 1.0f, 0.0f }),
					new Road(new float[2] { 1.0f, 1.0f }, new float[2] { 1.0f, 1.0f })
				}
			},
			{
				9,
				new List<Road>
				{
					new Road(new float[2] { 0.0f, 0.0f }, new float[2] { 1.0f, 0.0f }),
					new Road(new float[2] { 0.0f, 1.0f }, new float[2] { 0.0f, 1.0f }),
					new Road(new float[2] { 1.0f, 1.0f }, new float[2] { 1.0f, 1.0f })
				}
			},
			{
				10,
				new List<Road>
				{
					new Road(new float[2] { 0.0f, 0.0f }, new float[2] { 0.0f, 0.0f }),
					new Road(new float[2] { 1.0f, 0.0f }, new float[2] { 1.0f, 0.0f }),
					new Road(new float[2] { 0.0f, 1.0f }, new float[2] { 0.0f, 1.0f }),
					new Road(new float[2] { 1.0f, 1.0f }, new float[2] { 1.0f, 1.0f })
				}
			},
			{
				11,
				new List<Road>
				{
					new Road(new float[2] { 0.0f, 0.0f }, new float[2] { 0.0f, 0.0f }),
					new Road(new float[2] { 1.0f, 0.0f }, new float[2] { 1.0f, 0.0f }),
					new Road(new float[2] { 1.0f, 1.0f }, new float[2] { 1.0f, 1.0f })
				}
			},
			{
				12,
				new List<Road>
				{
					new Road(new float[2] { 0.0f, 0.0f }, new float[2] { 0.0f, 0.0f }),
					new Road(new float[2] { 1.0f, 1.0f }, new float[2] { 1.0f, 1.0f })
				}
			},
			{
				13,
				new List<Road>
				{
					new Road(new float[2] { 0.0f, 0.0f }, new float[2] { 0.0f, 0.0f }),
					new Road(new float[2] { 1.0f, 0.0f }, new float[2] { 1.0f, 0.0f })
				}
			},
			{
				14,
				new List<Road>
				{
					new Road(new float[2] { 0.0f, 0.0f }, new float[2] { 1.0f, 0.0f }),
					new Road(new float[2] { 0.0f, 1.0f }, new float[2] { 0.0f, 1.0f })
				}
			}
		};

		// Only keys 0 through 14 exist; any other formatNumber throws KeyNotFoundException. The
		// list assigned to roads here is the same one held in roadsByFormat, not a copy.
		roads = roadsByFormat[formatNumber];
	}

	public override string ToString()
	{
		string res = "";
		// Every road is followed by ", ", so the result keeps a trailing separator. A format with
		// no roads gives an empty string.
		foreach (Road r in roads)
		{
			res += r + ", ";
		}
		return res;
	}
}
