/*
 * Paints one terrain alphamap layer with a brush at a normalized position. It pushes that layer's
 * weight toward TargetStrength and rescales the other layers at each touched texel so that all
 * layers still sum to one. Paint reads the affected rectangle with GetAlphamaps and samples the
 * brush at four neighbouring coordinates, blended by the sub-texel remainder of the center. It
 * then writes the block back with SetAlphamaps. Paint dereferences Brush, so Brush must be
 * assigned after construction.
 */
using UnityEngine;

namespace GeNa
{
	public class SplatPainter
	{
		public int Size { get; set; }
		public float Opacity { get; set; }
		public float TargetStrength { get; set; }
		public PWCommon2.UBrush Brush { get; set; }
		public TerrainData TerrainData { get; private set; }

		public SplatPainter(TerrainData terrainData)
		{
			TerrainData = terrainData;
		}

		public void Paint(float xCenterNormalized, float yCenterNormalized, int splatIndex)
		{
			// Layer indices past the terrain's layer count are ignored without painting.
			if (splatIndex >= TerrainData.alphamapLayers)
			{
				return;
			}

			float xCenter = xCenterNormalized * TerrainData.alphamapWidth;
			float yCenter = yCenterNormalized * TerrainData.alphamapHeight;

			// This is the fractional part of the center, so an xCenter of 10.3 gives 0.3; it
			// drives the bilinear weights below.
			float xRemainder = xCenter - Mathf.FloorToInt(xCenter);
			float yRemainder = yCenter - Mathf.FloorToInt(yCenter);

			// Array index offsets is between 0 and 1 when brush spans non-pixel local positions 
			int xArrayIndexOffset = Mathf.CeilToInt(xRemainder);
			int yArrayIndexOffset = Mathf.CeilToInt(yRemainder);

			float brushRadius = Size * 0.5f;
			int unclampedStartX = Mathf.FloorToInt(xCenter - brushRadius);
			int unclampedStartY = Mathf.FloorToInt(yCenter - brushRadius);
			int startX = Mathf.Clamp(unclampedStartX, 0, TerrainData.alphamapWidth - 1);
			int startY = Mathf.Clamp(unclampedStartY, 0, TerrainData.alphamapHeight - 1);
			// A fractional center adds one texel to the end so the blend's extra column or row is
			// covered. For example, Size 4 at xCenter 10.3 gives unclampedStartX 8, endX 13 and a
			// width of 5.
			int endX = Mathf.Clamp(unclampedStartX + Size + xArrayIndexOffset, 0, TerrainData.alphamapWidth);
			int endY = Mathf.Clamp(unclampedStartY + Size + yArrayIndexOffset, 0, TerrainData.alphamapHeight);
			// These offsets count the texels clipped at the left or top edge, which keeps brush
			// coordinates aligned. For example, an unclampedStartX of -3 gives startX 0 and an
			// offset of 3.
			int brushOffsetX = startX - unclampedStartX;
			int brushOffsetY = startY - unclampedStartY;
			int paintWidth = endX - startX;
			int paintHeight = endY - startY;

			float[,,] splatMaps = TerrainData.GetAlphamaps(startX, startY, paintWidth, paintHeight);

			// The four weights always sum to one.
			float topLeftContribution = xRemainder * yRemainder;
			float topRightContribution = xRemainder * (1.0f - yRemainder);
			float bottomLeftContribution = (1.0f - xRemainder) * yRemainder;
			float bottomRightContribution = (1.0f - xRemainder) * (1.0f - yRemainder);

			for (int y = 0; y < paintHeight; y++)
			{
				for (int x = 0; x < paintWidth; x++)
				{
					// Access 1 pixel before and after brush
					float topLeftBrushStrength = Brush.GetStrengthAtCoords(x + brushOffsetX - 1, y + brushOffsetY - 1);
					float topRightBrushStrength = Brush.GetStrengthAtCoords(x + brushOffsetX - 1, y + brushOffsetY);
					float bottomLeftBrushStrength = Brush.GetStrengthAtCoords(x + brushOffsetX, y + brushOffsetY - 1);
					float bottomRightBrushStrength = Brush.GetStrengthAtCoords(x + brushOffsetX, y + brushOffsetY);
					float blendedBrushStrength =
						topLeftContribution * topLeftBrushStrength +
						topRightContribution * topRightBrushStrength +
						bottomLeftContribution * bottomLeftBrushStrength +
						bottomRightContribution * bottomRightBrushStrength;

					// Apply brush's strength to splat
					float preBrushAlpha = splatMaps[y, x, splatIndex];
					float postBrushAlpha = ApplyBrush(preBrushAlpha, blendedBrushStrength * Opacity);
					splatMaps[y, x, splatIndex] = postBrushAlpha;

					// Normalize other splats to preserve alpha
					Normalize(x, y, splatIndex, splatMaps);
				}
			}

			// This writes the block back at the same clamped origin it was read from.
			TerrainData.SetAlphamaps(startX, startY, splatMaps);
		}

		private float ApplyBrush(float alpha, float brushStrength)
		{
			// This moves alpha toward TargetStrength by brushStrength without overshooting. For
			// example, alpha 0.2, target 0.5 and strength 0.4 give 0.5.
			if (TargetStrength > alpha)
			{
				alpha += brushStrength;
				alpha = Mathf.Min(alpha, TargetStrength);
				return alpha;
			}

			alpha -= brushStrength;
			alpha = Mathf.Max(alpha, TargetStrength);
			return alpha;
		}

		private void Normalize(int x, int y, int splatIndex, float[,,] alphamap)
		{
			float painted = alphamap[y, x, splatIndex];
			float otherSplatsTotal = 0f;
			int splatLength = alphamap.GetLength(2);
			for (int i = 0; i < splatLength; i++)
			{
				if (i != splatIndex)
				{
					otherSplatsTotal += alphamap[y, x, i];
				}
			}

			if (otherSplatsTotal > 0.01)
			{
				// Normalize other splats
				float normFactor = (1.0f - painted) / otherSplatsTotal;
				for (int i = 0; i < splatLength; i++)
				{
					if (i != splatIndex)
					{
						alphamap[y, x, i] *= normFactor;
					}
				}
			}
			else
			{
				// Ensure not normalizing to 0 other splats
				for (int i = 0; i < splatLength; i++)
				{
					// This also overrides the brushed value, giving the painted layer full weight.
					alphamap[y, x, i] = i != splatIndex ? 0 : 1;
				}
			}
		}
	}
}
