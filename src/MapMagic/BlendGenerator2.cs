/*
 * Blends a stack of map inputs into one output map. Generate takes the first layer's matrix as the
 * base. For each later connected layer it computes a blended value with that layer's algorithm,
 * then fades between the old and blended value by mask times opacity. The result is clamped to 0–1
 * and published. Inputs lists every layer input and then the mask, and OnGUI edits the layers
 * array and the shared guiSelected index, drawing each row through OnLayerGUI.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Profiling;

namespace MapMagic
{
	[Serializable]
	[GeneratorMenu(menu="Map", name ="Blend", disengageable = true, helpLink = "https://docs.example/mapmagic/wikis/map_generators/blend")]
	public class BlendGenerator2 : Generator
	{
		/// <summary>
		/// One blend step: a map input, the formula that combines it with the running result, and a
		/// weight multiplied into the mask value.
		/// </summary>
		public class Layer
		{
			public Input input = new Input(InoutType.Map);
			public Algorithm algorithm = BlendGenerator2.Algorithm.add;
			public float opacity = 1;
		}

		/// <summary>
		/// Index 0 is the base, so Generate never reads its algorithm or opacity.
		/// </summary>
		public Layer[] layers = new BlendGenerator2.Layer[] {new Layer(), new Layer()};
		public Input maskInput = new Input(InoutType.Map);
		public Output output = new Output( InoutType.Map);
		public int guiSelected;

		public int inputsNum = 2;

		override public IEnumerable<Input> Inputs()  
		{ 
			for (int i=0; i<layers.Length; i++)
				{ yield return layers[i].input; }
			yield return maskInput; 
		}	

		override public IEnumerable<Output> Outputs() 
		{
			yield return output; 
		}

		public enum Algorithm {mix,add,subtract,multiply,divide,difference,min,max,overlay,hardLight,softLight}
		/// <summary>
		/// Returns a function of the running value a and the layer value b. For overlay with a=0.25
		/// and b=0.6, a&lt;=0.5, so the result is 2*0.25*0.6=0.3. Values not listed fall back to
		/// mix.
		/// </summary>
		public static Func<float,float,float> GetAlgorithm (Algorithm algorithm)
		{
			switch (algorithm)
			{
				case Algorithm.mix:
					return (a,b) => {return b;};
				case Algorithm.add:
					return (a,b) => {return a+b;};
				case Algorithm.subtract:
					return (a,b) => {return a-b;};
				case Algorithm.multiply:
					return (a,b) => {return a*b;};
				case Algorithm.divide:
					return (a,b) => {return a/b;};
				case Algorithm.difference:
					return (a,b) => {return Mathf.Abs(a-b);};
				case Algorithm.min:
					return (a,b) => {return Mathf.Min(a, b);};
				case Algorithm.max:
					return (a,b) => {return Mathf.Max(a, b);};
				case Algorithm.overlay:
					return (a,b) => {return (a <= 0.5f) ? 2 * a * b : 1 - 2 * (1 - a) * (1 - b);};
				case Algorithm.hardLight:
					return (a,b) => {return (b <= 0.5f) ? 2 * a * b : 1 - 2 * (1 - a) * (1 - b);};
				case Algorithm.softLight:
					return (a,b) => {return (1-2*b)*a*a + 2*b*a;}; //https://ru.wikipedia.org/wiki/%D0%90%D0%BB%D0%B3%D0%BE%D1%80%D0%B8%D1%82%D0%BC%D1%8B_%D1%81%D0%BC%D0%B5%D1%88%D0%B8%D0%B2%D0%B0%D0%BD%D0%B8%D1%8F_%D1%81%D0%BB%D0%BE%D0%B5%D0%B2
				default:
					return  (a,b) => {return b;};
			}
		}


		public override void Generate (CoordRect rect, Chunk.Results results, Chunk.Size terrainSize, int seed, System.Func<float,bool> stop=null)
		{
			if (stop!=null && stop(0)) return;

			if (layers.Length==0) return; //do nothing
			Matrix result = (Matrix)layers[0].input.GetObject(results);
			Matrix mask = (Matrix)maskInput.GetObject(results);

			// When disabled or with a single layer, the base matrix is passed on unclamped, and it
			// may be null.
			if (!enabled || layers.Length==1)
				{ output.SetObject(results, result); return; } //pushing single input directly
			
			// A missing base becomes a new matrix over rect, and the later layers blend onto it.
			if (result != null) result = result.Copy();
			else result = new Matrix(rect);
			
			for (int layNum=1; layNum<layers.Length; layNum++)
			{
				Layer layer = layers[layNum];
				Matrix over = (Matrix)layer.input.GetObject(results);
				// An unconnected layer is skipped and leaves result as it was.
				if (over == null) continue;

				Func<float,float,float> alg = GetAlgorithm(layer.algorithm);

				for (int i=0; i<result.array.Length; i++)
				{
					// Without a mask every cell gets full weight. The mask and layer arrays are
					// read at the same index as result, so they must be the same size.
					float msk = mask==null? 1f : mask.array[i];
					msk *= layer.opacity;

					float a = result.array[i];
					float b = over.array[i];

					// These four cases are written inline and give the same values the delegate
					// would. For add with msk 0.5, a=0.2 and b=0.8: 0.2*0.5 + 1.0*0.5 = 0.6.
					switch (layer.algorithm)
					{
						case Algorithm.mix: result.array[i] = a*(1f-msk) + b*msk; break;
						case Algorithm.add: result.array[i] = a*(1f-msk) + (a+b)*msk; break;
						case Algorithm.multiply: result.array[i] = a*(1f-msk) + a*b*msk; break;
						case Algorithm.subtract: result.array[i] = a*(1f-msk) + (a-b)*msk; break;
						default: result.array[i] = a*(1f-msk) + alg(a,b)*msk; break;
					}
				}

			}

			// Clamping happens once, after all layers, so values between layers may leave 0–1. For
			// example, add gives 0.7+0.6=1.3, which is stored as 1.
			result.Clamp01();
			// A stop request at this point leaves the output unset.
			if (stop!=null && stop(0)) return;
			output.SetObject(results, result);
		}

		/// <summary>
		/// Draws one layer row. Row 0 shows only a label because the base has no blend settings.
		/// </summary>
		public void OnLayerGUI (Layout layout, bool selected, int num)
		{
			//icon and fields
			layout.margin += 10;
			layout.rightMargin += 5;
			layout.Par(20);
				layers[num].input.DrawIcon(layout);
				if (num == 0)
					layout.Label("Base Layer", layout.Inset());
				else
				{ 
					layout.Field(ref layers[num].algorithm, layout.Inset(0.5f), disabled:num==0);

					layout.Inset(0.05f);
					layout.Icon ("MapMagic_Opacity", layout.Inset(0.1f));
					layout.Field (ref layers[num].opacity, layout.Inset(0.35f), disabled:num==0);
				}

			// Restoring the margins lets the next row start from the same offsets.
			layout.margin -= 10; //so that layer would be highlighted by full width
			layout.rightMargin -= 5;
		}

		override public void OnGUI(GeneratorsAsset gens) 
		{
			//mask, output
			layout.Par(20);
				maskInput.DrawIcon(layout, "Mask");
				output.DrawIcon(layout, "Output");

			//layers
			layout.Par(5);
			layout.Par(16);
				layout.Label("Layers:", layout.Inset(0.4f));
				// These buttons change layers in place and keep guiSelected on the moved item. A
				// new layer starts as add with opacity 1.
				layout.DrawArrayAdd <Layer>(ref layers, ref guiSelected, layout.Inset(0.15f), true, () => {return new Layer();});
				layout.DrawArrayRemove <Layer>(ref layers, ref guiSelected, layout.Inset(0.15f));
				layout.DrawArrayDown <Layer>(ref layers, ref guiSelected, layout.Inset(0.15f));
				layout.DrawArrayUp <Layer>(ref layers, ref guiSelected, layout.Inset(0.15f));

			//selected layer
			layout.margin = 10;
			layout.rightMargin = 5;
			layout.Par(5);
			// Rows are drawn from the last layer down, so the top row is the layer applied last.
			for (int i=layers.Length-1; i>=0; i--)
				layout.DrawLayer(OnLayerGUI, ref guiSelected, i, iconMulti:3, iconSingle:3);
		}


	}
}
