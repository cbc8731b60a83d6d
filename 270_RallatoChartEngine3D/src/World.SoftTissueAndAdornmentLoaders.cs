/*
 * Fills the World's mesh lists for gums, tongue, implants and bridges, each entry a MeshObject
 * built around the shared Direct3D device, a stored location or a placement value. Each set has
 * two loaders. The methods ending in MMF wrap Mesh objects already held in tongueGums,
 * mixedtongueGums, pritongueGums, implants and toothAdornments. The others have MeshObject load
 * named .x files. Both paths add entries in the same order with the same location fields or
 * Bridge3DPerms and Bridge3DPrimarys elements, and nothing here clears a list first, so running
 * both paths, or one twice, adds a second set. The soft-tissue loaders catch and print exceptions,
 * while the adornment loaders let them reach the caller.
 */
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX;
using System;
using Rallato;
using System.Windows.Forms;
using Persist;

using System.Runtime;

namespace Rallato.Chart.Engine3D
{
	public partial class World
	{
		#region Load Model From MemoryMappedFile

		/// <summary>
		/// Load the GumsAndTongue from MemoryMappedFile.
		/// </summary>
		private void LoadPermanentSoftTissuesMMF()
		{
			// Any exception, such as a failed cast or an index past the end of tongueGums, is
			// printed to the console and swallowed. Entries added before the failure stay in
			// m_softTissuelist, so the list can end up holding fewer than three meshes.
			try
			{
				// One unit vector is shared by all three entries, passed in the same position
				// where the file-based gum loaders pass three separate 1.0 values.
				Vector3 scalizer = new Vector3(1f, 1f, 1f);

				// Element 0 goes with the top gums location, 1 with the bottom gums and 2 with the
				// tongue, each with axis (0,1,0) and angle 0. This order matches
				// LoadMixedSoftTissuesMMF and LoadPrimarySoftTissuesMMF.
				m_softTissuelist.Add(new MeshObject(device,
					m_topGumsLocation,
					new Vector3(0.0f, 1.0f, 0.0f),
					0.0f,
					scalizer,
					(Mesh)tongueGums[0]));

				m_softTissuelist.Add(new MeshObject(device,
					m_bottomGumsLocation,
					new Vector3(0.0f, 1.0f, 0.0f),
					0.0f,
					scalizer,
					(Mesh)tongueGums[1]));

				m_softTissuelist.Add(new MeshObject(device,
					m_tongueLocation,
					new Vector3(0.0f, 1.0f, 0.0f),
					0.0f,
					scalizer,
					(Mesh)tongueGums[2]));
			}
			catch (Exception e) { Console.WriteLine(e.ToString()); }
		}

		/// <summary>
		/// Load the GumsAndTongue from MemoryMappedFile.
		/// </summary>
		private void LoadMixedSoftTissuesMMF()
		{
			// As in the permanent loader, a failure is only printed, and m_mixedSoftTissuelist
			// keeps whatever was added before it.
			try
			{
				Vector3 scalizer = new Vector3(1f, 1f, 1f);

				// Indices 0, 1 and 2 of mixedtongueGums map to top gums, bottom gums and tongue,
				// the same order LoadMixedSoftTissues uses for its files. Here the tongue also
				// gets the axis, angle and unit vector.
				m_mixedSoftTissuelist.Add(new MeshObject(device,
					m_topMixedGumsLoc,
					new Vector3(0.0f, 1.0f, 0.0f),
					0.0f,
					scalizer,
					(Mesh)mixedtongueGums[0]));

				m_mixedSoftTissuelist.Add(new MeshObject(device,
					m_bottomMixedGumsLoc,
					new Vector3(0.0f, 1.0f, 0.0f),
					0.0f,
					scalizer,
					(Mesh)mixedtongueGums[1]));

				m_mixedSoftTissuelist.Add(new MeshObject(device,
					m_mixedTongueLoc,
					new Vector3(0.0f, 1.0f, 0.0f),
					0.0f,
					scalizer,
					(Mesh)mixedtongueGums[2]));
			}
			catch (Exception e) { Console.WriteLine(e.ToString()); }
		}

		/// <summary>
		/// Wraps preloaded meshes for four implants, thirty permanent bridges and eighteen primary
		/// bridges. There is no try/catch, so a missing element or a non-Mesh value throws out of
		/// this method and leaves the lists partly filled.
		/// </summary>
		private void LoadToothAdornmentsMMF()
		{
			// This constructor takes only the mesh, with no device or placement. Implants 0 to 3
			// follow the order of LoadToothAdornments' four files.
			m_implantList.Add(new MeshObject(
				(Mesh)implants[0]));
			m_implantList.Add(new MeshObject(
				(Mesh)implants[1]));
			m_implantList.Add(new MeshObject(
				(Mesh)implants[2]));
			m_implantList.Add(new MeshObject(
				(Mesh)implants[3]));

			// The first argument is a bridge number and the third its placement value.
			// toothAdornments and Bridge3DPerms advance together from index 0 to 29, so each
			// bridge's mesh and placement share one index, and up to here the number is the index
			// plus one.
			m_bridgeList.Add(new MeshObject(1, device, Bridge3DPerms[0],
			   (Mesh)toothAdornments[0]));
			m_bridgeList.Add(new MeshObject(2, device, Bridge3DPerms[1],
			   (Mesh)toothAdornments[1]));
			m_bridgeList.Add(new MeshObject(3, device, Bridge3DPerms[2],
			   (Mesh)toothAdornments[2]));
			m_bridgeList.Add(new MeshObject(4, device, Bridge3DPerms[3],
			   (Mesh)toothAdornments[3]));
			m_bridgeList.Add(new MeshObject(5, device, Bridge3DPerms[4],
			   (Mesh)toothAdornments[4]));
			m_bridgeList.Add(new MeshObject(6, device, Bridge3DPerms[5],
			   (Mesh)toothAdornments[5]));
			m_bridgeList.Add(new MeshObject(7, device, Bridge3DPerms[6],
			   (Mesh)toothAdornments[6]));
			m_bridgeList.Add(new MeshObject(8, device, Bridge3DPerms[7],
			   (Mesh)toothAdornments[7]));
			m_bridgeList.Add(new MeshObject(9, device, Bridge3DPerms[8],
			   (Mesh)toothAdornments[8]));
			m_bridgeList.Add(new MeshObject(10, device, Bridge3DPerms[9],
			   (Mesh)toothAdornments[9]));
			m_bridgeList.Add(new MeshObject(11, device, Bridge3DPerms[10],
			   (Mesh)toothAdornments[10]));
			m_bridgeList.Add(new MeshObject(12, device, Bridge3DPerms[11],
			   (Mesh)toothAdornments[11]));
			m_bridgeList.Add(new MeshObject(13, device, Bridge3DPerms[12],
			   (Mesh)toothAdornments[12]));
			m_bridgeList.Add(new MeshObject(14, device, Bridge3DPerms[13],
			   (Mesh)toothAdornments[13]));
			m_bridgeList.Add(new MeshObject(15, device, Bridge3DPerms[14],
			   (Mesh)toothAdornments[14]));
			// Number 16 is never used: after 15 the numbers resume at 17, so from here the number
			// is the index plus two. For example, number 17 takes Bridge3DPerms[15] and
			// toothAdornments[15].
			m_bridgeList.Add(new MeshObject(17, device, Bridge3DPerms[15],
			   (Mesh)toothAdornments[15]));
			m_bridgeList.Add(new MeshObject(18, device, Bridge3DPerms[16],
			   (Mesh)toothAdornments[16]));
			m_bridgeList.Add(new MeshObject(19, device, Bridge3DPerms[17],
			   (Mesh)toothAdornments[17]));
			m_bridgeList.Add(new MeshObject(20, device, Bridge3DPerms[18],
			   (Mesh)toothAdornments[18]));
			m_bridgeList.Add(new MeshObject(21, device, Bridge3DPerms[19],
			   (Mesh)toothAdornments[19]));
			m_bridgeList.Add(new MeshObject(22, device, Bridge3DPerms[20],
			   (Mesh)toothAdornments[20]));
			m_bridgeList.Add(new MeshObject(23, device, Bridge3DPerms[21],
			   (Mesh)toothAdornments[21]));
			m_bridgeList.Add(new MeshObject(24, device, Bridge3DPerms[22],
			   (Mesh)toothAdornments[22]));
			m_bridgeList.Add(new MeshObject(25, device, Bridge3DPerms[23],
			   (Mesh)toothAdornments[23]));
			m_bridgeList.Add(new MeshObject(26, device, Bridge3DPerms[24],
			   (Mesh)toothAdornments[24]));
			m_bridgeList.Add(new MeshObject(27, device, Bridge3DPerms[25],
			   (Mesh)toothAdornments[25]));
			m_bridgeList.Add(new MeshObject(28, device, Bridge3DPerms[26],
			   (Mesh)toothAdornments[26]));
			m_bridgeList.Add(new MeshObject(29, device, Bridge3DPerms[27],
			   (Mesh)toothAdornments[27]));
			m_bridgeList.Add(new MeshObject(30, device, Bridge3DPerms[28],
			   (Mesh)toothAdornments[28]));
			m_bridgeList.Add(new MeshObject(31, device, Bridge3DPerms[29],
			   (Mesh)toothAdornments[29]));
			// Primary bridges continue in toothAdornments at index 30, so it must hold at least 48
			// meshes, while Bridge3DPrimarys restarts at 0. Numbers start at 33, so up to
			// Bridge3DPrimarys[8] the number is the index plus 33.
			m_primaryBridgeList.Add(new MeshObject(33, device, Bridge3DPrimarys[0],
			   (Mesh)toothAdornments[30]));
			m_primaryBridgeList.Add(new MeshObject(34, device, Bridge3DPrimarys[1],
			   (Mesh)toothAdornments[31]));
			m_primaryBridgeList.Add(new MeshObject(35, device, Bridge3DPrimarys[2],
			   (Mesh)toothAdornments[32]));
			m_primaryBridgeList.Add(new MeshObject(36, device, Bridge3DPrimarys[3],
			   (Mesh)toothAdornments[33]));
			m_primaryBridgeList.Add(new MeshObject(37, device, Bridge3DPrimarys[4],
			   (Mesh)toothAdornments[34]));
			m_primaryBridgeList.Add(new MeshObject(38, device, Bridge3DPrimarys[5],
			   (Mesh)toothAdornments[35]));
			m_primaryBridgeList.Add(new MeshObject(39, device, Bridge3DPrimarys[6],
			   (Mesh)toothAdornments[36]));
			m_primaryBridgeList.Add(new MeshObject(40, device, Bridge3DPrimarys[7],
			   (Mesh)toothAdornments[37]));
			m_primaryBridgeList.Add(new MeshObject(41, device, Bridge3DPrimarys[8],
			   (Mesh)toothAdornments[38]));
			// Number 42 is skipped, so from here the number is the index plus 34. For example, 43
			// goes with Bridge3DPrimarys[9] and toothAdornments[39], and the last, 51, with [17]
			// and [47].
			m_primaryBridgeList.Add(new MeshObject(43, device, Bridge3DPrimarys[9],
			   (Mesh)toothAdornments[39]));
			m_primaryBridgeList.Add(new MeshObject(44, device, Bridge3DPrimarys[10],
			   (Mesh)toothAdornments[40]));
			m_primaryBridgeList.Add(new MeshObject(45, device, Bridge3DPrimarys[11],
			   (Mesh)toothAdornments[41]));
			m_primaryBridgeList.Add(new MeshObject(46, device, Bridge3DPrimarys[12],
			   (Mesh)toothAdornments[42]));
			m_primaryBridgeList.Add(new MeshObject(47, device, Bridge3DPrimarys[13],
			   (Mesh)toothAdornments[43]));
			m_primaryBridgeList.Add(new MeshObject(48, device, Bridge3DPrimarys[14],
			   (Mesh)toothAdornments[44]));
			m_primaryBridgeList.Add(new MeshObject(49, device, Bridge3DPrimarys[15],
			   (Mesh)toothAdornments[45]));
			m_primaryBridgeList.Add(new MeshObject(50, device, Bridge3DPrimarys[16],
			   (Mesh)toothAdornments[46]));
			m_primaryBridgeList.Add(new MeshObject(51, device, Bridge3DPrimarys[17],
			   (Mesh)toothAdornments[47]));
		}
		#endregion

		/// <summary>
		/// File-based counterpart of LoadToothAdornmentsMMF with the same numbers, placement
		/// indices and list order, but each MeshObject is built from an .x file name and the
		/// device. Like that method it has no try/catch.
		/// </summary>
		private void LoadToothAdornments()
		{
			// implant
			m_implantList.Add(new MeshObject(
				"upperScrew.x", device));
			m_implantList.Add(new MeshObject(
				"lowerScrew.x", device));
			m_implantList.Add(new MeshObject(
				"upperBlade.x", device));
			m_implantList.Add(new MeshObject(
				"lowerBlade.x", device));

			// Each file name carries the bridge number and the next one. For example, number 9
			// loads b9_10.x with Bridge3DPerms[8].
			m_bridgeList.Add(new MeshObject(1, "b1_2.x", device, Bridge3DPerms[0]));
			m_bridgeList.Add(new MeshObject(2, "b2_3.x", device, Bridge3DPerms[1]));
			m_bridgeList.Add(new MeshObject(3, "b3_4.x", device, Bridge3DPerms[2]));
			m_bridgeList.Add(new MeshObject(4, "b4_5.x", device, Bridge3DPerms[3]));
			m_bridgeList.Add(new MeshObject(5, "b5_6.x", device, Bridge3DPerms[4]));
			m_bridgeList.Add(new MeshObject(6, "b6_7.x", device, Bridge3DPerms[5]));
			m_bridgeList.Add(new MeshObject(7, "b7_8.x", device, Bridge3DPerms[6]));
			m_bridgeList.Add(new MeshObject(8, "b8_9.x", device, Bridge3DPerms[7]));
			m_bridgeList.Add(new MeshObject(9, "b9_10.x", device, Bridge3DPerms[8]));
			m_bridgeList.Add(new MeshObject(10, "b10_11.x", device, Bridge3DPerms[9]));
			m_bridgeList.Add(new MeshObject(11, "b11_12.x", device, Bridge3DPerms[10]));
			m_bridgeList.Add(new MeshObject(12, "b12_13.x", device, Bridge3DPerms[11]));
			m_bridgeList.Add(new MeshObject(13, "b13_14.x", device, Bridge3DPerms[12]));
			m_bridgeList.Add(new MeshObject(14, "b14_15.x", device, Bridge3DPerms[13]));

			m_bridgeList.Add(new MeshObject(15, "b15_16.x", device, Bridge3DPerms[14]));
			// No b16_17.x is loaded. The number jumps from 15 to 17 while the Bridge3DPerms index
			// only moves from 14 to 15, matching the MMF loader.
			m_bridgeList.Add(new MeshObject(17, "b17_18.x", device, Bridge3DPerms[15]));

			m_bridgeList.Add(new MeshObject(18, "b18_19.x", device, Bridge3DPerms[16]));
			m_bridgeList.Add(new MeshObject(19, "b19_20.x", device, Bridge3DPerms[17]));
			m_bridgeList.Add(new MeshObject(20, "b20_21.x", device, Bridge3DPerms[18]));
			m_bridgeList.Add(new MeshObject(21, "b21_22.x", device, Bridge3DPerms[19]));
			m_bridgeList.Add(new MeshObject(22, "b22_23.x", device, Bridge3DPerms[20]));
			m_bridgeList.Add(new MeshObject(23, "b23_24.x", device, Bridge3DPerms[21]));
			m_bridgeList.Add(new MeshObject(24, "b24_25.x", device, Bridge3DPerms[22]));
			m_bridgeList.Add(new MeshObject(25, "b25_26.x", device, Bridge3DPerms[23]));
			m_bridgeList.Add(new MeshObject(26, "b26_27.x", device, Bridge3DPerms[24]));
			m_bridgeList.Add(new MeshObject(27, "b27_28.x", device, Bridge3DPerms[25]));
			m_bridgeList.Add(new MeshObject(28, "b28_29.x", device, Bridge3DPerms[26]));
			m_bridgeList.Add(new MeshObject(29, "b29_30.x", device, Bridge3DPerms[27]));
			m_bridgeList.Add(new MeshObject(30, "b30_31.x", device, Bridge3DPerms[28]));
			m_bridgeList.Add(new MeshObject(31, "b31_32.x", device, Bridge3DPerms[29]));

			// Primary bridges index Bridge3DPrimarys from 0. After b41_42.x the number and file
			// name skip 42, as in the MMF loader.
			m_primaryBridgeList.Add(new MeshObject(33, "b33_34.x", device, Bridge3DPrimarys[0]));
			m_primaryBridgeList.Add(new MeshObject(34, "b34_35.x", device, Bridge3DPrimarys[1]));
			m_primaryBridgeList.Add(new MeshObject(35, "b35_36.x", device, Bridge3DPrimarys[2]));
			m_primaryBridgeList.Add(new MeshObject(36, "b36_37.x", device, Bridge3DPrimarys[3]));
			m_primaryBridgeList.Add(new MeshObject(37, "b37_38.x", device, Bridge3DPrimarys[4]));
			m_primaryBridgeList.Add(new MeshObject(38, "b38_39.x", device, Bridge3DPrimarys[5]));
			m_primaryBridgeList.Add(new MeshObject(39, "b39_40.x", device, Bridge3DPrimarys[6]));
			m_primaryBridgeList.Add(new MeshObject(40, "b40_41.x", device, Bridge3DPrimarys[7]));
			m_primaryBridgeList.Add(new MeshObject(41, "b41_42.x", device, Bridge3DPrimarys[8]));
			m_primaryBridgeList.Add(new MeshObject(43, "b43_44.x", device, Bridge3DPrimarys[9]));
			m_primaryBridgeList.Add(new MeshObject(44, "b44_45.x", device, Bridge3DPrimarys[10]));
			m_primaryBridgeList.Add(new MeshObject(45, "b45_46.x", device, Bridge3DPrimarys[11]));
			m_primaryBridgeList.Add(new MeshObject(46, "b46_47.x", device, Bridge3DPrimarys[12]));
			m_primaryBridgeList.Add(new MeshObject(47, "b47_48.x", device, Bridge3DPrimarys[13]));
			m_primaryBridgeList.Add(new MeshObject(48, "b48_49.x", device, Bridge3DPrimarys[14]));
			m_primaryBridgeList.Add(new MeshObject(49, "b49_50.x", device, Bridge3DPrimarys[15]));
			m_primaryBridgeList.Add(new MeshObject(50, "b50_51.x", device, Bridge3DPrimarys[16]));
			m_primaryBridgeList.Add(new MeshObject(51, "b51_52.x", device, Bridge3DPrimarys[17]));
		}

		/// <summary>
		/// Loads the primary gums and tongue from .x files into m_primarySoftTissuelist. A failure
		/// is printed and the method returns with whatever was already added.
		/// </summary>
		private void LoadPrimarySoftTissues()
		{
			try
			{
				// The gums get axis (0,1,0), angle 0 and three 1.0 values. The tongue below uses a
				// shorter constructor that takes only its location.
				m_primarySoftTissuelist.Add(new MeshObject("Primary_Top_Gums.x",
					device,
					m_topPrimaryGumsLoc,
					new Vector3(0.0f, 1.0f, 0.0f),
					0.0f, 1.0f, 1.0f, 1.0f));

				m_primarySoftTissuelist.Add(new MeshObject("Primary_Bottom_Gums.x",
					device, m_bottomPrimaryGumsLoc,
					new Vector3(0.0f, 1.0f, 0.0f),
					0.0f, 1.0f, 1.0f, 1.0f));

				m_primarySoftTissuelist.Add(new MeshObject("Primary_tongue.x", device, m_primaryTongueLoc));
			}
			catch (Exception e) { Console.WriteLine(e.ToString()); }
		}
		/// <summary>
		/// Mixed counterpart of LoadPrimarySoftTissues. It adds top gums, bottom gums and tongue,
		/// in that order, to the same m_mixedSoftTissuelist that LoadMixedSoftTissuesMMF fills.
		/// </summary>
		private void LoadMixedSoftTissues()
		{
			try
			{
				m_mixedSoftTissuelist.Add(new MeshObject("mixed_topGums.x",
					device, m_topMixedGumsLoc, new Vector3(0.0f, 1.0f, 0.0f), 0.0f, 1.0f, 1.0f, 1.0f));

				m_mixedSoftTissuelist.Add(new MeshObject("mixed_BottomGums.x",
					device, m_bottomMixedGumsLoc, new Vector3(0.0f, 1.0f, 0.0f), 0.0f, 1.0f, 1.0f, 1.0f));

				// As with the primary tongue, only the device and location are passed.
				// LoadMixedSoftTissuesMMF also passes the axis, angle and unit vector.
				m_mixedSoftTissuelist.Add(new MeshObject("mixed_tongue.x", device, m_mixedTongueLoc));
			}
			catch (Exception e) { Console.WriteLine(e.ToString()); }
		}

		/// <summary>
		/// Wraps pritongueGums elements 0, 1 and 2 as top gums, bottom gums and tongue, using the
		/// same location fields as LoadPrimarySoftTissues. Errors are printed and swallowed as in
		/// the other soft-tissue loaders.
		/// </summary>
		private void LoadPrimarySoftTissuesMMF()
		{
			try
			{
				Vector3 scalizer = new Vector3(1f, 1f, 1f);

				m_primarySoftTissuelist.Add(new MeshObject(device,
					m_topPrimaryGumsLoc,
					new Vector3(0.0f, 1.0f, 0.0f),
					0.0f,
					scalizer,
					(Mesh)pritongueGums[0]));

				m_primarySoftTissuelist.Add(new MeshObject(device,
					m_bottomPrimaryGumsLoc,
					new Vector3(0.0f, 1.0f, 0.0f),
					0.0f,
					scalizer,
					(Mesh)pritongueGums[1]));

				// The tongue gets the same axis, angle and unit vector as the gums. Both primary
				// paths place it at m_primaryTongueLoc, but through different constructors.
				m_primarySoftTissuelist.Add(new MeshObject(device,
					m_primaryTongueLoc,
					new Vector3(0.0f, 1.0f, 0.0f),
					0.0f,
					scalizer,
					(Mesh)pritongueGums[2]));
			}
			catch (Exception e) { Console.WriteLine(e.ToString()); }
		}
	}
}
