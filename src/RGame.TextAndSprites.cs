/*
 * Builds quad geometry for text and sprites by writing straight into vertex, UV and color arrays
 * borrowed from a UnityRenderLayer. InitAtlasUVs runs first and fills the atlas and font tables
 * that the draw calls read through cur_atlas and cur_font. StartDrawing must come before any draw
 * call: it points the shared arrays at the layer and resets the quadIndex cursor. Each draw call
 * fills the four vertices at quadIndex*4 and advances the cursor, but does nothing once
 * numTotalQuads is reached. EndDrawing then hands the final quad count back to the layer, and
 * ZeroOutQuads can collapse the quads left over after the cursor.
 */
using UnityEngine;

namespace Ralvelia {


public partial class RGame
{
	//  //for avantgarde
	public void AdjustTextUVsAvantGarde( FontInfo f )
	{
		// Each index is treated as a character code, the same index the string drawers use to read
		// the glyph tables. A larger text_offset.y moves a glyph down on screen, because drawing
		// negates y, so descenders such as g, j and y are pushed lower.
		for (int i=0; i<NUM_TEXT_CHARS; i++)
		{
			char ch = (char) i;
			if ( ch=='g' || ch=='j' || ch=='y' ) f.text_offset[i].y += 0.225f;
			else if ( ch=='p' || ch=='q' ) f.text_offset[i].y += 0.175f;
			else if ( ch=='b' || ch=='d' || ch=='t' || ch=='u' || ch=='x' ) f.text_offset[i].y += 0.025f;
			else if ( ch=='-' ) f.text_offset[i].y -= 0.325f;
			else if ( ch=='\"' )f.text_offset[i].y -= 2.5f;
			else if ( ch=='[' || ch==']' || ch=='(' || ch==')' )f.text_offset[i].y += 0;
		}
	}
	
	/// <summary>
	/// Sets up exactly one atlas and one font. The order matters: the atlas is filled before the
	/// font, because InitTextUVs reads atlas[0] at the GAMEFONT0_0 entry.
	/// </summary>
	public void InitAtlasUVs()
	{
		// load all of our atlas info
		atlas = new GameAtlas[1];
		for (int i=0; i<1; i++)
		{
			atlas[i] = new GameAtlas();
		}
		InitAtlas0( atlas[0] );
		atlas[0].InitAtlasInfo();
		for (int i=0; i<atlas[0].num_entries; i++)
		{
			// Entry names are the lowercased AtlasIndex0 names. An index with no named enum value
			// gets its number as text, because Enum.ToString returns the numeric value for
			// undefined values.
			atlas[0].names[i] = ((AtlasIndex0)i).ToString().ToLower();
		}
		
		// load all of our text coordinates: 
		font = new FontInfo[1];
		for (int i=0; i<1; i++)
		{
			font[i] = new FontInfo();
		}
		InitCharInfo0( font[0] );
		font[0].InitTextUVs( atlas[0], (int)AtlasIndex0.GAMEFONT0_0);
		// Runs after the font tables are filled, so its += shifts build on the offsets the earlier
		// calls left.
		AdjustTextUVsRoundo( font[0] );
		// Every DrawString method reads cur_font, so this choice sets the glyph metrics for all
		// text.
		cur_font = font[0];
	}
	
	
	
	// round-o font configuration:
	public void AdjustTextUVsRoundo( FontInfo f )
	{
		// Applies the same kind of per-character vertical nudges for this font; a positive amount
		// lowers the glyph on screen.
		for (int i=0; i<NUM_TEXT_CHARS; i++)
		{
			char ch = (char) i;
			if ( ch=='g' || ch=='j' || ch=='y' )			f.text_offset[i].y += 0.2f;
			else if ( ch=='p' || ch=='q' )				f.text_offset[i].y += 0.2f;
			else if ( ch=='-' )							f.text_offset[i].y -= 0.325f;
			else if ( ch=='+' )							f.text_offset[i].y -= 0.150f;
		}
	}
	
	
	// this is called at the very beginning of the drawing process:
	public void StartDrawing( UnityRenderLayer url )
    {
		// get the atlas:
		if (url.atlas_index < atlas.Length && url.atlas_index > -1)
		{
			// An out-of-range atlas_index leaves cur_atlas as it was, which is null if no earlier
			// call set it.
			cur_atlas = atlas[ url.atlas_index ];
		}
		
		// carry over the right data to MYself
		numTotalQuads = url.MXnumQuads;
		// The cursor restarts at zero, so this pass overwrites the layer's quads from the first
		// one on.
		quadIndex = 0;
		// These are arrays, so only the references are taken. Every write below lands directly in
		// the layer's own buffers.
		vertices = url.MXvertices;
		UVs = url.MXUVs;
		colors = url.MXcolors;
		
		// go ahead and make a copy of the URL, so we can call URL.EndDrawing from MESH.EndDrawing later
		url_drawing = url;
    }
		


	// this is called when the drawing is done:
	public void EndDrawing()
    {
		// quadIndex is now the number of quads written since StartDrawing.
		url_drawing.EndDrawing( quadIndex );
    }


 
	// QUAD DRAWING ROUTINES:


	public void FadeQuads( float fade, Color c_f )
	{
		// Only vertices of quads already written are touched. Each is pushed along z by
		// SIDE_BORDER*(1-fade): fade 1 leaves them in place, and fade 0.25 moves them
		// 0.75*SIDE_BORDER.
		start_index = quadIndex * 4;
		for (int i=0; i<start_index; i++)
		{
			vertices[ i ].z += SIDE_BORDER*(1f-fade);
		}
	}
	
	public void ZeroOutQuads()
	{
		int i;
		// Visits quads from the cursor to the end of the buffer without advancing the cursor, so
		// later draw calls can still overwrite them.
		for (int quad=quadIndex; quad<numTotalQuads; quad++)
		{
			i = quad*4;
			
			// Setting x and y of all four corners to zero gives the quad no area, so quads not
			// drawn this pass show nothing. Their z, UVs and colors are left as they were.
			vertices[ i   ].x = 0f;
			vertices[ i +1].x = 0f;
			vertices[ i +2].x = 0f;
			vertices[ i +3].x = 0f;
			
			vertices[ i   ].y = 0f;
			vertices[ i +1].y = 0f;
			vertices[ i +2].y = 0f;
			vertices[ i +3].y = 0f;
			
		}
	}


	// STRING DRAWING:


	public void DrawStringAlignLeft( string s, Vector2 position, float scale, Color c, float width_limit=-1, float y_scale=0.8f )
	{
		// start_pos is kept before the STRING_OFFSET shift and passed to PreviousQuadsScale.
		// start_quad_index marks the first quad this call writes.
		Vector2 start_pos = position;
		float start_x = position.x;
		int start_quad_index = quadIndex;
		
		int char_index = 0;
		position.y -= STRING_OFFSET*scale;
		
		for (int i=0; i<s.Length; i++)
		{
			// The byte cast keeps only the low 8 bits of the character code, so the glyph index
			// stays in 0 to 255.
			char_index = (byte)s[i];
			
			// DRAW THE QUAD
			if (s[i] != ' ' && quadIndex < numTotalQuads )
			{
				int i_q = quadIndex*4;
				
				// The left edge is pen plus offset.x*scale, and the right edge adds width*scale*2.
				// For example, pen 10, offset 1, width 3, scale 2 gives a left edge of 12 and a
				// right edge of 24.
				vertices[ i_q   ].x = position.x + (cur_font.text_offset[char_index].x*scale);
				vertices[ i_q +1].x = position.x + (cur_font.text_offset[char_index].x*scale);
				vertices[ i_q +2].x = position.x + (cur_font.text_offset[char_index].x*scale) + (cur_font.text_width_height[char_index].x * scale *2);
				vertices[ i_q +3].x = position.x + (cur_font.text_offset[char_index].x*scale) + (cur_font.text_width_height[char_index].x * scale *2);
			
				// Screen y is negated into mesh y. The glyph is centered at its offset with
				// half-height text_width_height.y*scale: vertices 0 and 3 form the bottom and
				// vertices 1 and 2 the top.
				vertices[ i_q   ].y = -(position.y + (cur_font.text_offset[char_index].y*scale) ) - (cur_font.text_width_height[char_index].y * scale);
				vertices[ i_q +1].y = -(position.y + (cur_font.text_offset[char_index].y*scale) ) + (cur_font.text_width_height[char_index].y * scale);
				vertices[ i_q +2].y = -(position.y + (cur_font.text_offset[char_index].y*scale) ) + (cur_font.text_width_height[char_index].y * scale);
				vertices[ i_q +3].y = -(position.y + (cur_font.text_offset[char_index].y*scale) ) - (cur_font.text_width_height[char_index].y * scale);
			
				vertices[ i_q   ].z = 
				vertices[ i_q +1].z =
				vertices[ i_q +2].z =
				vertices[ i_q +3].z = z_offset;
			
				colors[ i_q   ] =
				colors[ i_q +1] =
				colors[ i_q +2] =
				colors[ i_q +3] = c;
			
				// The UV corners follow the vertex order: 0 bottom-left, 1 top-left, 2 top-right
				// and 3 bottom-right, with left_top giving the top-left UV and right_bottom the
				// bottom-right UV.
				UVs[ i_q    ].x = cur_font.text_left_top[char_index].x;
				UVs[ i_q +1 ].x = cur_font.text_left_top[char_index].x;
				UVs[ i_q +2 ].x = cur_font.text_right_bottom[char_index].x;
				UVs[ i_q +3 ].x = cur_font.text_right_bottom[char_index].x;
			
				UVs[ i_q +2 ].y = cur_font.text_left_top[char_index].y;
				UVs[ i_q +3 ].y = cur_font.text_right_bottom[char_index].y;
				UVs[ i_q    ].y = cur_font.text_right_bottom[char_index].y;
				UVs[ i_q +1 ].y = cur_font.text_left_top[char_index].y;
				
				quadIndex++;
			}
			
			// The advance is doubled, matching the doubled glyph width above.
			position.x += cur_font.text_advance[char_index] * scale * 2;
		}
		
		
		// width limit
		if ( width_limit>0 && position.x-start_x > width_limit )
		{
			float difference = position.x-start_x;
			float new_scale = width_limit/difference;
			float new_scale_y = Mathf.Max( new_scale, y_scale );
			
			PreviousQuadsScale( start_quad_index, start_pos, new_scale, new_scale_y );
		}
	}


	/// <summary>
	/// Right-aligned variant: the string is laid out so it ends at position.x. Its glyph index is
	/// the raw character code, without the byte cast.
	/// </summary>
	public void DrawStringAlignRight( string s, Vector2 position, float scale, Color c, float width_limit=-1, float y_scale=0.8f )
	{
		Vector2 start_pos = position;
		float start_x;
		int start_quad_index = quadIndex;
		
		int char_index = 0;
		position.y -= STRING_OFFSET*scale;
		
		// The first pass walks the pen left by the whole string's drawn advance. For example,
		// advances 5 and 3 at scale 1 move it 16 left, and the second pass ends back at the
		// starting x.
		for (int i=0; i<s.Length; i++)
		{
			char_index = s[i];
			position.x -= cur_font.text_advance[char_index] * scale * 2;
		}
	
		// start_x is the left edge of the string and the base for the width-limit measure.
		start_x = position.x;
		
		
		// The second pass draws exactly as the left-aligned version does, from the shifted pen.
		for (int i=0; i<s.Length; i++)
		{
			char_index = s[i];
			
			// DRAW THE QUAD
			if (s[i] != ' ' && quadIndex < numTotalQuads )
			{
				int i_q = quadIndex*4;
				
				vertices[ i_q   ].x = position.x + (cur_font.text_offset[char_index].x*scale);
				vertices[ i_q +1].x = position.x + (cur_font.text_offset[char_index].x*scale);
				vertices[ i_q +2].x = position.x + (cur_font.text_offset[char_index].x*scale) + (cur_font.text_width_height[char_index].x * scale *2);
				vertices[ i_q +3].x = position.x + (cur_font.text_offset[char_index].x*scale) + (cur_font.text_width_height[char_index].x * scale *2);
			
				vertices[ i_q   ].y = -(position.y + (cur_font.text_offset[char_index].y*scale) ) - (cur_font.text_width_height[char_index].y * scale);
				vertices[ i_q +1].y = -(position.y + (cur_font.text_offset[char_index].y*scale) ) + (cur_font.text_width_height[char_index].y * scale);
				vertices[ i_q +2].y = -(position.y + (cur_font.text_offset[char_index].y*scale) ) + (cur_font.text_width_height[char_index].y * scale);
				vertices[ i_q +3].y = -(position.y + (cur_font.text_offset[char_index].y*scale) ) - (cur_font.text_width_height[char_index].y * scale);
			
				vertices[ i_q   ].z = 
				vertices[ i_q +1].z =
				vertices[ i_q +2].z =
				vertices[ i_q +3].z = z_offset;
			
				colors[ i_q   ] =
				colors[ i_q +1] =
				colors[ i_q +2] =
				colors[ i_q +3] = c;
			
				UVs[ i_q    ].x = cur_font.text_left_top[char_index].x;
				UVs[ i_q +1 ].x = cur_font.text_left_top[char_index].x;
				UVs[ i_q +2 ].x = cur_font.text_right_bottom[char_index].x;
				UVs[ i_q +3 ].x = cur_font.text_right_bottom[char_index].x;
			
				UVs[ i_q +2 ].y = cur_font.text_left_top[char_index].y;
				UVs[ i_q +3 ].y = cur_font.text_right_bottom[char_index].y;
				UVs[ i_q    ].y = cur_font.text_right_bottom[char_index].y;
				UVs[ i_q +1 ].y = cur_font.text_left_top[char_index].y;
				
				quadIndex++;
			}
			
			position.x += cur_font.text_advance[char_index] * scale * 2;
		}
		
		// width limit
		if ( width_limit>0 && position.x-start_x > width_limit )
		{
			float difference = position.x-start_x;
			float new_scale = width_limit/difference;
			float new_scale_y = Mathf.Max( new_scale, y_scale );
			
			PreviousQuadsScale( start_quad_index, start_pos, new_scale, new_scale_y );
		}
	}





	/// <summary>
	/// Centered variant: the string's midpoint lands on position.x.
	/// </summary>
	public void DrawStringAlignCenter( string s, Vector2 position, float scale, Color c, float width_limit=-1, float y_scale=0.8f )
	{
		Vector2 start_pos = position;
		float start_x;
		int start_quad_index = quadIndex;
		
		int char_index = 0;
		position.y -= STRING_OFFSET*scale;
		
		for (int i=0; i<s.Length; i++)
		{
			char_index = s[i];
			// The advance is not doubled here, so the pen moves left by half the drawn width. For
			// example, advances 5 and 3 at scale 1 draw 16 units and start 8 left of position.x.
			position.x -= cur_font.text_advance[char_index] * scale;
		}
	
		start_x = position.x;
		
		
		for (int i=0; i<s.Length; i++)
		{
			char_index = s[i];
			
			// DRAW THE QUAD
			if (s[i] != ' ' && quadIndex < numTotalQuads )
			{
				int i_q = quadIndex*4;
				
				vertices[ i_q   ].x = position.x + (cur_font.text_offset[char_index].x*scale);
				vertices[ i_q +1].x = position.x + (cur_font.text_offset[char_index].x*scale);
				vertices[ i_q +2].x = position.x + (cur_font.text_offset[char_index].x*scale) + (cur_font.text_width_height[char_index].x * scale *2);
				vertices[ i_q +3].x = position.x + (cur_font.text_offset[char_index].x*scale) + (cur_font.text_width_height[char_index].x * scale *2);
			
				vertices[ i_q   ].y = -(position.y + (cur_font.text_offset[char_index].y*scale) ) - (cur_font.text_width_height[char_index].y * scale);
				vertices[ i_q +1].y = -(position.y + (cur_font.text_offset[char_index].y*scale) ) + (cur_font.text_width_height[char_index].y * scale);
				vertices[ i_q +2].y = -(position.y + (cur_font.text_offset[char_index].y*scale) ) + (cur_font.text_width_height[char_index].y * scale);
				vertices[ i_q +3].y = -(position.y + (cur_font.text_offset[char_index].y*scale) ) - (cur_font.text_width_height[char_index].y * scale);
			
				vertices[ i_q   ].z = 
				vertices[ i_q +1].z =
				vertices[ i_q +2].z =
				vertices[ i_q +3].z = z_offset;
			
				colors[ i_q   ] =
				colors[ i_q +1] =
				colors[ i_q +2] =
				colors[ i_q +3] = c;
			
				UVs[ i_q    ].x = cur_font.text_left_top[char_index].x;
				UVs[ i_q +1 ].x = cur_font.text_left_top[char_index].x;
				UVs[ i_q +2 ].x = cur_font.text_right_bottom[char_index].x;
				UVs[ i_q +3 ].x = cur_font.text_right_bottom[char_index].x;
			
				UVs[ i_q +2 ].y = cur_font.text_left_top[char_index].y;
				UVs[ i_q +3 ].y = cur_font.text_right_bottom[char_index].y;
				UVs[ i_q    ].y = cur_font.text_right_bottom[char_index].y;
				UVs[ i_q +1 ].y = cur_font.text_left_top[char_index].y;
				
				quadIndex++;
			}
			
			position.x += cur_font.text_advance[char_index] * scale * 2;
		}
		
		// width limit
		if ( width_limit>0 && position.x-start_x > width_limit )
		{
			float difference = position.x-start_x;
			float new_scale = width_limit/difference;
			float new_scale_y = Mathf.Max( new_scale, y_scale );
			
			PreviousQuadsScale( start_quad_index, start_pos, new_scale, new_scale_y );
		}
	}







	// SPRITE DRAWING:



	// regardless of graphic shrinkages, this re-positions them with the sprite_size[] numbers
	// it also flips the image

	public void DrawSpriteRotated( Vector2 position, Vector2 scale, float rotation, Color c, int tex_index, bool flip=false, EdgeFade ef=EdgeFade.NONE )
	{
		// Scale is a multiplier on half the sprite's size, so scale (1,1) draws the sprite at
		// exactly sprite_size. For example, a 64x32 sprite gets half extents of 32 and 16.
		scale.x *= cur_atlas.sprite_size[tex_index].x *.5f;
		scale.y *= cur_atlas.sprite_size[tex_index].y *.5f;
		
		if (quadIndex < numTotalQuads )
		{
			// Mathf.Sin and Mathf.Cos take radians. At rotation 0 the corners match DrawSprite,
			// and at π/2 vertex 0 lands at x = px - half-height, y = -py + half-width.
			float sin = Mathf.Sin( rotation );
			float cos = Mathf.Cos( rotation );
			
			int i = quadIndex*4;
			
			vertices[ i   ].x = position.x - cos*scale.x - sin*scale.y;
			vertices[ i +1].x = position.x - cos*scale.x + sin*scale.y;
			vertices[ i +2].x = position.x + cos*scale.x + sin*scale.y;
			vertices[ i +3].x = position.x + cos*scale.x - sin*scale.y;
			
			vertices[ i   ].y = -position.y - cos*scale.y + sin*scale.x;
			vertices[ i +1].y = -position.y + cos*scale.y + sin*scale.x;
			vertices[ i +2].y = -position.y + cos*scale.y - sin*scale.x;
			vertices[ i +3].y = -position.y - cos*scale.y - sin*scale.x;

			vertices[ i   ].z = vertices[ i +1].z = vertices[ i +2].z = vertices[ i +3].z = z_offset;
			
			colors[ i ] = colors[ i +1] = colors[ i +2] = colors[ i +3] = c;
			
			// Zeroes alpha on the two vertices of the named edge: UP is vertices 1 and 2, DOWN 0
			// and 3, LEFT 0 and 1, RIGHT 2 and 3. NONE matches no case and leaves c unchanged.
			switch (ef)
			{
				case EdgeFade.UP:	colors[ i +1 ].a = 0; colors[ i +2 ].a = 0; break;
				case EdgeFade.DOWN:	colors[ i   ].a = 0; colors[ i +3 ].a = 0; break;
				case EdgeFade.LEFT: colors[ i   ].a = 0; colors[ i +1 ].a = 0; break;
 				case EdgeFade.RIGHT:colors[ i +2 ].a = 0; colors[ i +3 ].a = 0; break;
			}
			
			
			// Flipping swaps the left and right UV x values, mirroring the image horizontally
			// while the vertex positions stay the same.
			if ( flip )
			{
				UVs[ i +2 ].x = cur_atlas.left_top[tex_index].x;
				UVs[ i +3 ].x = cur_atlas.left_top[tex_index].x;
				UVs[ i    ].x = cur_atlas.right_bottom[tex_index].x;
				UVs[ i +1 ].x = cur_atlas.right_bottom[tex_index].x;				
			}
			else
			{
				UVs[ i    ].x = cur_atlas.left_top[tex_index].x;
				UVs[ i +1 ].x = cur_atlas.left_top[tex_index].x;
				UVs[ i +2 ].x = cur_atlas.right_bottom[tex_index].x;
				UVs[ i +3 ].x = cur_atlas.right_bottom[tex_index].x;			
			}
			
			// The UV rows are the same whether flipped or not; only x is mirrored.
			UVs[ i +2 ].y = cur_atlas.left_top[tex_index].y;
			UVs[ i +3 ].y = cur_atlas.right_bottom[tex_index].y;
			UVs[ i    ].y = cur_atlas.right_bottom[tex_index].y;
			UVs[ i +1 ].y = cur_atlas.left_top[tex_index].y;
			
			quadIndex++;
		}
	}

	// regardless of graphic shrinkages, this re-positions them with the sprite_size[] numbers
	public void DrawSprite( Vector2 position, Vector2 scale, Color c, int tex_index, EdgeFade ef=EdgeFade.NONE )
	{
		// Axis-aligned version of the same sizing rule, with half extents of scale times half
		// sprite_size around position.
		scale.x *= cur_atlas.sprite_size[tex_index].x *.5f;
		scale.y *= cur_atlas.sprite_size[tex_index].y *.5f;
		
		// Past capacity the call draws nothing, so sprites added after the buffer fills are
		// dropped.
		if (quadIndex < numTotalQuads )
		{
			int i = quadIndex*4;
			
			vertices[ i   ].x = position.x - scale.x;
			vertices[ i +1].x = position.x - scale.x;
			vertices[ i +2].x = position.x + scale.x;
			vertices[ i +3].x = position.x + scale.x;
			
			vertices[ i   ].y = -position.y - scale.y;
			vertices[ i +1].y = -position.y + scale.y;
			vertices[ i +2].y = -position.y + scale.y;
			vertices[ i +3].y = -position.y - scale.y;

			vertices[ i   ].z = vertices[ i +1].z = vertices[ i +2].z = vertices[ i +3].z = z_offset;
			
			colors[ i ] = colors[ i +1] = colors[ i +2] = colors[ i +3] = c;
			
			switch (ef)
			{
				case EdgeFade.UP:	colors[ i +1 ].a = 0; colors[ i +2 ].a = 0; break;
				case EdgeFade.DOWN:	colors[ i   ].a = 0; colors[ i +3 ].a = 0; break;
				case EdgeFade.LEFT: colors[ i   ].a = 0; colors[ i +1 ].a = 0; break;
 				case EdgeFade.RIGHT:colors[ i +2 ].a = 0; colors[ i +3 ].a = 0; break;
			}
			
			UVs[ i    ].x = cur_atlas.left_top[tex_index].x;
			UVs[ i +1 ].x = cur_atlas.left_top[tex_index].x;
			UVs[ i +2 ].x = cur_atlas.right_bottom[tex_index].x;
			UVs[ i +3 ].x = cur_atlas.right_bottom[tex_index].x;
			
			UVs[ i +2 ].y = cur_atlas.left_top[tex_index].y;
			UVs[ i +3 ].y = cur_atlas.right_bottom[tex_index].y;
			UVs[ i    ].y = cur_atlas.right_bottom[tex_index].y;
			UVs[ i +1 ].y = cur_atlas.left_top[tex_index].y;
			
			quadIndex++;
		}
	}


	/// <summary>
	/// w and h are scalar multipliers on half the sprite size, like scale in DrawSprite.
	/// </summary>
	public void DrawSpriteUI( Vector2 position, float w, float h, Color c, float a, int tex_index, EdgeFade ef=EdgeFade.NONE )
	{
		w *= cur_atlas.sprite_size[tex_index].x *.5f;
		h *= cur_atlas.sprite_size[tex_index].y *.5f;
		
		
		if (quadIndex < numTotalQuads )
		{
			// Color is a struct, so overriding alpha here changes only this local copy. The edge
			// fade below can still zero two of the corners.
			c.a = a;
			
			int i = quadIndex*4;
			
			vertices[ i   ].x = position.x - w;
			vertices[ i +1].x = position.x - w;
			vertices[ i +2].x = position.x + w;
			vertices[ i +3].x = position.x + w;
			
			vertices[ i   ].y = -position.y - h;
			vertices[ i +1].y = -position.y + h;
			vertices[ i +2].y = -position.y + h;
			vertices[ i +3].y = -position.y - h;

			vertices[ i   ].z = vertices[ i +1].z = vertices[ i +2].z = vertices[ i +3].z = z_offset;
			
			colors[ i ] = colors[ i +1] = colors[ i +2] = colors[ i +3] = c;
			
			switch (ef)
			{
				case EdgeFade.UP:	colors[ i +1 ].a = 0; colors[ i +2 ].a = 0; break;
				case EdgeFade.DOWN:	colors[ i   ].a = 0; colors[ i +3 ].a = 0; break;
				case EdgeFade.LEFT: colors[ i   ].a = 0; colors[ i +1 ].a = 0; break;
 				case EdgeFade.RIGHT:colors[ i +2 ].a = 0; colors[ i +3 ].a = 0; break;
			}
			
			UVs[ i    ].x = cur_atlas.left_top[tex_index].x;
			UVs[ i +1 ].x = cur_atlas.left_top[tex_index].x;
			UVs[ i +2 ].x = cur_atlas.right_bottom[tex_index].x;
			UVs[ i +3 ].x = cur_atlas.right_bottom[tex_index].x;
			
			UVs[ i +2 ].y = cur_atlas.left_top[tex_index].y;
			UVs[ i +3 ].y = cur_atlas.right_bottom[tex_index].y;
			UVs[ i    ].y = cur_atlas.right_bottom[tex_index].y;
			UVs[ i +1 ].y = cur_atlas.left_top[tex_index].y;
			
			quadIndex++;
		}
	}



	/// <summary>
	/// Rotated form of DrawSpriteUI, using the same corner formulas as DrawSpriteRotated with w and
	/// h as half extents.
	/// </summary>
	public void DrawSpriteUIRotated( Vector2 position, float w, float h, float rotation, Color c, float a, int tex_index, EdgeFade ef=EdgeFade.NONE )
	{
		w *= cur_atlas.sprite_size[tex_index].x *.5f;
		h *= cur_atlas.sprite_size[tex_index].y *.5f;
	
		if (quadIndex < numTotalQuads )
		{
			c.a = a;
			float sin = Mathf.Sin( rotation );
			float cos = Mathf.Cos( rotation );
	
			int i = quadIndex*4;
	
			vertices[ i   ].x = position.x - cos*w - sin*h;
			vertices[ i +1].x = position.x - cos*w + sin*h;
			vertices[ i +2].x = position.x + cos*w + sin*h;
			vertices[ i +3].x = position.x + cos*w - sin*h;
	
			vertices[ i   ].y = -position.y - cos*h + sin*w;
			vertices[ i +1].y = -position.y + cos*h + sin*w;
			vertices[ i +2].y = -position.y + cos*h - sin*w;
			vertices[ i +3].y = -position.y - cos*h - sin*w;

			vertices[ i   ].z = vertices[ i +1].z = vertices[ i +2].z = vertices[ i +3].z = z_offset;
	
			colors[ i ] = colors[ i +1] = colors[ i +2] = colors[ i +3] = c;
	
			switch (ef)
			{
				case EdgeFade.UP:	colors[ i +1 ].a = 0; colors[ i +2 ].a = 0; break;
				case EdgeFade.DOWN:	colors[ i   ].a = 0; colors[ i +3 ].a = 0; break;
				case EdgeFade.LEFT: colors[ i   ].a = 0; colors[ i +1 ].a = 0; break;
 				case EdgeFade.RIGHT:colors[ i +2 ].a = 0; colors[ i +3 ].a = 0; break;
			}
	
			UVs[ i    ].x = cur_atlas.left_top[tex_index].x;
			UVs[ i +1 ].x = cur_atlas.left_top[tex_index].x;
			UVs[ i +2 ].x = cur_atlas.right_bottom[tex_index].x;
			UVs[ i +3 ].x = cur_atlas.right_bottom[tex_index].x;
	
			UVs[ i +2 ].y = cur_atlas.left_top[tex_index].y;
			UVs[ i +3 ].y = cur_atlas.right_bottom[tex_index].y;
			UVs[ i    ].y = cur_atlas.right_bottom[tex_index].y;
			UVs[ i +1 ].y = cur_atlas.left_top[tex_index].y;
			
			quadIndex++;
		}
	}




	// QUAD DRAWING:


	public void DrawQuadRotated( Vector2 position, Vector2 scale, float rotation, Color c, int tex_index, bool flip=false, EdgeFade ef=EdgeFade.NONE  )
	{
		// Unlike the sprite calls, scale is used directly as half extents with no sprite_size
		// factor, so the quad spans 2*scale and the UVs still take the whole atlas entry.
		if (quadIndex < numTotalQuads )
		{
			float sin = Mathf.Sin( rotation );
			float cos = Mathf.Cos( rotation );
	
			int i = quadIndex*4;
	
			vertices[ i   ].x = position.x - cos*scale.x - sin*scale.y;
			vertices[ i +1].x = position.x - cos*scale.x + sin*scale.y;
			vertices[ i +2].x = position.x + cos*scale.x + sin*scale.y;
			vertices[ i +3].x = position.x + cos*scale.x - sin*scale.y;
	
			vertices[ i   ].y = -position.y - cos*scale.y + sin*scale.x;
			vertices[ i +1].y = -position.y + cos*scale.y + sin*scale.x;
			vertices[ i +2].y = -position.y + cos*scale.y - sin*scale.x;
			vertices[ i +3].y = -position.y - cos*scale.y - sin*scale.x;

			vertices[ i   ].z = vertices[ i +1].z = vertices[ i +2].z = vertices[ i +3].z = z_offset;
	
			colors[ i ] = colors[ i +1] = colors[ i +2] = colors[ i +3] = c;
			
			switch (ef)
			{
				case EdgeFade.UP:	colors[ i +1 ].a = 0; colors[ i +2 ].a = 0; break;
				case EdgeFade.DOWN:	colors[ i   ].a = 0; colors[ i +3 ].a = 0; break;
				case EdgeFade.LEFT: colors[ i   ].a = 0; colors[ i +1 ].a = 0; break;
 				case EdgeFade.RIGHT:colors[ i +2 ].a = 0; colors[ i +3 ].a = 0; break;
			}
			
			// This flip works as in DrawSpriteRotated: only UV x is swapped, and the UV y rows are
			// identical in both branches.
			if ( !flip )
			{
				UVs[ i    ].x = cur_atlas.left_top[tex_index].x;
				UVs[ i +1 ].x = cur_atlas.left_top[tex_index].x;
				UVs[ i +2 ].x = cur_atlas.right_bottom[tex_index].x;
				UVs[ i +3 ].x = cur_atlas.right_bottom[tex_index].x;
		
				UVs[ i +2 ].y = cur_atlas.left_top[tex_index].y;
				UVs[ i +3 ].y = cur_atlas.right_bottom[tex_index].y;
				UVs[ i    ].y = cur_atlas.right_bottom[tex_index].y;
				UVs[ i +1 ].y = cur_atlas.left_top[tex_index].y;
			}
			else
			{
				UVs[ i +2 ].x = cur_atlas.left_top[tex_index].x;
				UVs[ i +3 ].x = cur_atlas.left_top[tex_index].x;
				UVs[ i    ].x = cur_atlas.right_bottom[tex_index].x;
				UVs[ i +1 ].x = cur_atlas.right_bottom[tex_index].x;
		
				UVs[ i +2 ].y = cur_atlas.left_top[tex_index].y;
				UVs[ i +3 ].y = cur_atlas.right_bottom[tex_index].y;
				UVs[ i    ].y = cur_atlas.right_bottom[tex_index].y;
				UVs[ i +1 ].y = cur_atlas.left_top[tex_index].y;			
			}	
			quadIndex++;
		}
	}
	
	
	/// <summary>
	/// Axis-aligned quad with half extents taken straight from scale. For example, scale (10,5)
	/// gives a 20x10 quad centered on position, at depth z_offset like every other quad here.
	/// </summary>
	public void DrawQuad( Vector2 position, Vector2 scale, Color c, int tex_index, EdgeFade ef=EdgeFade.NONE )
	{
		if (quadIndex < numTotalQuads )
		{
			int i = quadIndex*4;
			
			vertices[ i   ].x = position.x - scale.x;
			vertices[ i +1].x = position.x - scale.x;
			vertices[ i +2].x = position.x + scale.x;
			vertices[ i +3].x = position.x + scale.x;
			
			vertices[ i   ].y = -position.y - scale.y;
			vertices[ i +1].y = -position.y + scale.y;
			vertices[ i +2].y = -position.y + scale.y;
			vertices[ i +3].y = -position.y - scale.y;

			vertices[ i   ].z = vertices[ i +1].z = vertices[ i +2].z = vertices[ i +3].z = z_offset;
			
			colors[ i ] = colors[ i +1] = colors[ i +2] = colors[ i +3] = c;
			
			switch (ef)
			{
				case EdgeFade.UP:	colors[ i +1 ].a = 0; colors[ i +2 ].a = 0; break;
				case EdgeFade.DOWN:	colors[ i   ].a = 0; colors[ i +3 ].a = 0; break;
				case EdgeFade.LEFT: colors[ i   ].a = 0; colors[ i +1 ].a = 0; break;
 				case EdgeFade.RIGHT:colors[ i +2 ].a = 0; colors[ i +3 ].a = 0; break;
			}
			
			UVs[ i    ].x = cur_atlas.left_top[tex_index].x;
			UVs[ i +1 ].x = cur_atlas.left_top[tex_index].x;
			UVs[ i +2 ].x = cur_atlas.right_bottom[tex_index].x;
			UVs[ i +3 ].x = cur_atlas.right_bottom[tex_index].x;
			
			UVs[ i +2 ].y = cur_atlas.left_top[tex_index].y;
			UVs[ i +3 ].y = cur_atlas.right_bottom[tex_index].y;
			UVs[ i    ].y = cur_atlas.right_bottom[tex_index].y;
			UVs[ i +1 ].y = cur_atlas.left_top[tex_index].y;
			
			quadIndex++;
		}
	}	
}

  } // namespace 
