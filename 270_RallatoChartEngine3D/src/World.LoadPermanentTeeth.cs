/*
 * Builds the permanent-tooth mesh list, choosing the per-tooth data by the current view level. For
 * each of 32 teeth it appends a MeshGroup to m_toothlist and gives it two MeshObjects loaded from
 * numbered .x files, crown first and root second. Both meshes of a tooth take the same entry of
 * ArchPerms or ThreeDPerms. A group's position in m_toothlist is the tooth number minus one. Only
 * the ArchView and ThreeDView levels load anything; any other level leaves the list untouched.
 */
using System.Windows.Forms;
using Microsoft.Win32;
using Rallato.POAssist;

using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

using ThreeDMemMap;

using Rallato.Chart.Engine3D.PaintMini;

using PO = PerioObjects;

namespace Rallato.Chart.Engine3D
{
	public partial class World
	{		
		/// <summary>
		/// Fills m_toothlist by plain appends and then reaches each new group through a literal
		/// index, so it expects m_toothlist to be empty on entry. If the list already held entries,
		/// the calls on m_toothlist[0] and onward would put the crown and root meshes into those
		/// earlier groups, and the new groups would stay empty. In every block the group is
		/// appended first, so it exists before its index is used for the two mesh adds.
		/// </summary>
		private void LoadPermanentTeeth()
		{
			// The ArchView branch reads ArchPerms at indices 0 through 31, so ArchPerms must hold
			// at least 32 entries or the indexing throws partway. The teeth added before that
			// point stay in m_toothlist.
			if(m_currentLevel == ELevel.ArchView)
			{
				// The group at index 0 holds tooth 1. Each group is constructed with 2 and
				// receives exactly two meshes below.
				m_toothlist.Add(new MeshGroup(device, 2));
				// The first MeshObject argument is the one-based tooth number and matches the
				// digits in the file name. The last argument is the ArchPerms entry at the group's
				// zero-based index. Because the crown is added before the root, position 0 in each
				// group is the crown and position 1 is the root.
				m_toothlist[0].Add(new MeshObject(1, "1crown.x", device, ArchPerms[0]));
				// The root takes the same tooth number and the same ArchPerms entry as its crown,
				// so both parts of one tooth share that per-tooth data.
				m_toothlist[0].Add(new MeshObject(1, "1root.x", device, ArchPerms[0]));

				m_toothlist.Add(new MeshGroup(device, 2)); 
				m_toothlist[1].Add(new MeshObject(2, "2crown.x", device, ArchPerms[1]));
				m_toothlist[1].Add(new MeshObject(2, "2root.x", device, ArchPerms[1]));

				m_toothlist.Add(new MeshGroup(device, 2)); 
				m_toothlist[2].Add(new MeshObject(3, "3crown.x", device, ArchPerms[2]));
				m_toothlist[2].Add(new MeshObject(3, "3root.x", device, ArchPerms[2]));

				m_toothlist.Add(new MeshGroup(device, 2)); 
				m_toothlist[3].Add(new MeshObject(4, "4crown.x", device, ArchPerms[3]));
				m_toothlist[3].Add(new MeshObject(4, "4root.x", device, ArchPerms[3]));

				m_toothlist.Add(new MeshGroup(device, 2)); 
				m_toothlist[4].Add(new MeshObject(5, "5crown.x", device, ArchPerms[4]));
				m_toothlist[4].Add(new MeshObject(5, "5root.x", device, ArchPerms[4]));

				m_toothlist.Add(new MeshGroup(device, 2)); 
				m_toothlist[5].Add(new MeshObject(6, "6crown.x", device, ArchPerms[5]));
				m_toothlist[5].Add(new MeshObject(6, "6root.x", device, ArchPerms[5]));

				m_toothlist.Add(new MeshGroup(device, 2)); 
				m_toothlist[6].Add(new MeshObject(7, "7crown.x", device, ArchPerms[6]));
				m_toothlist[6].Add(new MeshObject(7, "7root.x", device, ArchPerms[6]));

				m_toothlist.Add(new MeshGroup(device, 2)); 
				m_toothlist[7].Add(new MeshObject(8, "8crown.x", device, ArchPerms[7]));
				m_toothlist[7].Add(new MeshObject(8, "8root.x", device, ArchPerms[7]));

				// A worked case of the mapping: this block appends the group at index 8, loads
				// "9crown.x" and "9root.x" with tooth number 9, and reads ArchPerms[8]. Every
				// block follows number = index + 1.
				m_toothlist.Add(new MeshGroup(device, 2)); 
				m_toothlist[8].Add(new MeshObject(9, "9crown.x", device, ArchPerms[8]));
				m_toothlist[8].Add(new MeshObject(9, "9root.x", device, ArchPerms[8]));

				m_toothlist.Add(new MeshGroup(device, 2)); 
				m_toothlist[9].Add(new MeshObject(10, "10crown.x", device, ArchPerms[9]));
				m_toothlist[9].Add(new MeshObject(10, "10root.x", device, ArchPerms[9]));

				m_toothlist.Add(new MeshGroup(device, 2)); 
				m_toothlist[10].Add(new MeshObject(11, "11crown.x", device, ArchPerms[10]));
				m_toothlist[10].Add(new MeshObject(11, "11root.x", device, ArchPerms[10]));

				m_toothlist.Add(new MeshGroup(device, 2)); 
				m_toothlist[11].Add(new MeshObject(12, "12crown.x", device, ArchPerms[11]));
				m_toothlist[11].Add(new MeshObject(12, "12root.x", device, ArchPerms[11]));

				m_toothlist.Add(new MeshGroup(device, 2)); 
				m_toothlist[12].Add(new MeshObject(13, "13crown.x", device, ArchPerms[12]));
				m_toothlist[12].Add(new MeshObject(13, "13root.x", device, ArchPerms[12]));

				m_toothlist.Add(new MeshGroup(device, 2)); 
				m_toothlist[13].Add(new MeshObject(14, "14crown.x", device, ArchPerms[13]));
				m_toothlist[13].Add(new MeshObject(14, "14root.x", device, ArchPerms[13]));

				m_toothlist.Add(new MeshGroup(device, 2)); 
				m_toothlist[14].Add(new MeshObject(15, "15crown.x", device, ArchPerms[14]));
				m_toothlist[14].Add(new MeshObject(15, "15root.x", device, ArchPerms[14]));

				m_toothlist.Add(new MeshGroup(device, 2)); 
				m_toothlist[15].Add(new MeshObject(16, "16crown.x", device, ArchPerms[15]));
				m_toothlist[15].Add(new MeshObject(16, "16root.x", device, ArchPerms[15]));

				m_toothlist.Add(new MeshGroup(device, 2)); 
				m_toothlist[16].Add(new MeshObject(17, "17crown.x", device, ArchPerms[16]));
				m_toothlist[16].Add(new MeshObject(17, "17root.x", device, ArchPerms[16]));

				m_toothlist.Add(new MeshGroup(device, 2)); 
				m_toothlist[17].Add(new MeshObject(18, "18crown.x", device, ArchPerms[17]));
				m_toothlist[17].Add(new MeshObject(18, "18root.x", device, ArchPerms[17]));

				m_toothlist.Add(new MeshGroup(device, 2)); 
				m_toothlist[18].Add(new MeshObject(19, "19crown.x", device, ArchPerms[18]));
				m_toothlist[18].Add(new MeshObject(19, "19root.x", device, ArchPerms[18]));

				// Index 19 holds tooth 20. If a block is added, removed or reordered, the literal
				// index, tooth number, file prefix and ArchPerms index must all change together,
				// because nothing here checks that they agree.
				m_toothlist.Add(new MeshGroup(device, 2)); 
				m_toothlist[19].Add(new MeshObject(20, "20crown.x", device, ArchPerms[19]));
				m_toothlist[19].Add(new MeshObject(20, "20root.x", device, ArchPerms[19]));

				m_toothlist.Add(new MeshGroup(device, 2)); 
				m_toothlist[20].Add(new MeshObject(21, "21crown.x", device, ArchPerms[20]));
				m_toothlist[20].Add(new MeshObject(21, "21root.x", device, ArchPerms[20]));

				m_toothlist.Add(new MeshGroup(device, 2)); 
				m_toothlist[21].Add(new MeshObject(22, "22crown.x", device, ArchPerms[21]));
				m_toothlist[21].Add(new MeshObject(22, "22root.x", device, ArchPerms[21]));

				m_toothlist.Add(new MeshGroup(device, 2)); 
				m_toothlist[22].Add(new MeshObject(23, "23crown.x", device, ArchPerms[22]));
				m_toothlist[22].Add(new MeshObject(23, "23root.x", device, ArchPerms[22]));

				m_toothlist.Add(new MeshGroup(device, 2)); 
				m_toothlist[23].Add(new MeshObject(24, "24crown.x", device, ArchPerms[23]));
				m_toothlist[23].Add(new MeshObject(24, "24root.x", device, ArchPerms[23]));

				m_toothlist.Add(new MeshGroup(device, 2)); 
				m_toothlist[24].Add(new MeshObject(25, "25crown.x", device, ArchPerms[24]));
				m_toothlist[24].Add(new MeshObject(25, "25root.x", device, ArchPerms[24]));

				m_toothlist.Add(new MeshGroup(device, 2)); 
				m_toothlist[25].Add(new MeshObject(26, "26crown.x", device, ArchPerms[25]));
				m_toothlist[25].Add(new MeshObject(26, "26root.x", device, ArchPerms[25]));

				m_toothlist.Add(new MeshGroup(device, 2)); 
				m_toothlist[26].Add(new MeshObject(27, "27crown.x", device, ArchPerms[26]));
				m_toothlist[26].Add(new MeshObject(27, "27root.x", device, ArchPerms[26]));

				m_toothlist.Add(new MeshGroup(device, 2)); 
				m_toothlist[27].Add(new MeshObject(28, "28crown.x", device, ArchPerms[27]));
				m_toothlist[27].Add(new MeshObject(28, "28root.x", device, ArchPerms[27]));

				m_toothlist.Add(new MeshGroup(device, 2)); 
				m_toothlist[28].Add(new MeshObject(29, "29crown.x", device, ArchPerms[28]));
				m_toothlist[28].Add(new MeshObject(29, "29root.x", device, ArchPerms[28]));

				m_toothlist.Add(new MeshGroup(device, 2)); 
				m_toothlist[29].Add(new MeshObject(30, "30crown.x", device, ArchPerms[29]));
				m_toothlist[29].Add(new MeshObject(30, "30root.x", device, ArchPerms[29]));

				m_toothlist.Add(new MeshGroup(device, 2)); 
				m_toothlist[30].Add(new MeshObject(31, "31crown.x", device, ArchPerms[30]));
				m_toothlist[30].Add(new MeshObject(31, "31root.x", device, ArchPerms[30]));

				// The last ArchView block is index 31, tooth 32, which leaves 32 groups in
				// m_toothlist when it started empty.
				m_toothlist.Add(new MeshGroup(device, 2)); 
				m_toothlist[31].Add(new MeshObject(32, "32crown.x", device, ArchPerms[31]));
				m_toothlist[31].Add(new MeshObject(32, "32root.x", device, ArchPerms[31]));
			}
			else if(m_currentLevel == ELevel.ThreeDView)
			{
				// The ThreeDView branch repeats the same 32 blocks with the same mesh files; only
				// the per-tooth source changes, to ThreeDPerms. ThreeDPerms likewise must hold at
				// least 32 entries, read at indices 0 through 31.
				m_toothlist.Add(new MeshGroup(device, 2));
				// The crown-then-root order and the number = index + 1 rule are the same as in
				// ArchView. Code reading m_toothlist therefore finds the same layout in either
				// view, and only the ThreeDPerms data differs.
				m_toothlist[0].Add(new MeshObject(1, "1crown.x", device, ThreeDPerms[0]));
				m_toothlist[0].Add(new MeshObject(1, "1root.x", device, ThreeDPerms[0]));

				m_toothlist.Add(new MeshGroup(device, 2));
				m_toothlist[1].Add(new MeshObject(2, "2crown.x", device, ThreeDPerms[1]));
				m_toothlist[1].Add(new MeshObject(2, "2root.x", device, ThreeDPerms[1]));

				m_toothlist.Add(new MeshGroup(device, 2));
				m_toothlist[2].Add(new MeshObject(3, "3crown.x", device, ThreeDPerms[2]));
				m_toothlist[2].Add(new MeshObject(3, "3root.x", device, ThreeDPerms[2]));

				m_toothlist.Add(new MeshGroup(device, 2));
				m_toothlist[3].Add(new MeshObject(4, "4crown.x", device, ThreeDPerms[3]));
				m_toothlist[3].Add(new MeshObject(4, "4root.x", device, ThreeDPerms[3]));

				m_toothlist.Add(new MeshGroup(device, 2));
				m_toothlist[4].Add(new MeshObject(5, "5crown.x", device, ThreeDPerms[4]));
				m_toothlist[4].Add(new MeshObject(5, "5root.x", device, ThreeDPerms[4]));

				m_toothlist.Add(new MeshGroup(device, 2));
				m_toothlist[5].Add(new MeshObject(6, "6crown.x", device, ThreeDPerms[5]));
				m_toothlist[5].Add(new MeshObject(6, "6root.x", device, ThreeDPerms[5]));

				m_toothlist.Add(new MeshGroup(device, 2));
				m_toothlist[6].Add(new MeshObject(7, "7crown.x", device, ThreeDPerms[6]));
				m_toothlist[6].Add(new MeshObject(7, "7root.x", device, ThreeDPerms[6]));

				m_toothlist.Add(new MeshGroup(device, 2));
				m_toothlist[7].Add(new MeshObject(8, "8crown.x", device, ThreeDPerms[7]));
				m_toothlist[7].Add(new MeshObject(8, "8root.x", device, ThreeDPerms[7]));

				m_toothlist.Add(new MeshGroup(device, 2));
				m_toothlist[8].Add(new MeshObject(9, "9crown.x", device, ThreeDPerms[8]));
				m_toothlist[8].Add(new MeshObject(9, "9root.x", device, ThreeDPerms[8]));

				// Trace for this block: index 9 gives tooth 10, the files "10crown.x" and
				// "10root.x", and the entry ThreeDPerms[9].
				m_toothlist.Add(new MeshGroup(device, 2));
				m_toothlist[9].Add(new MeshObject(10, "10crown.x", device, ThreeDPerms[9]));
				m_toothlist[9].Add(new MeshObject(10, "10root.x", device, ThreeDPerms[9]));

				m_toothlist.Add(new MeshGroup(device, 2));
				m_toothlist[10].Add(new MeshObject(11, "11crown.x", device, ThreeDPerms[10]));
				m_toothlist[10].Add(new MeshObject(11, "11root.x", device, ThreeDPerms[10]));

				m_toothlist.Add(new MeshGroup(device, 2));
				m_toothlist[11].Add(new MeshObject(12, "12crown.x", device, ThreeDPerms[11]));
				m_toothlist[11].Add(new MeshObject(12, "12root.x", device, ThreeDPerms[11]));

				m_toothlist.Add(new MeshGroup(device, 2));
				m_toothlist[12].Add(new MeshObject(13, "13crown.x", device, ThreeDPerms[12]));
				m_toothlist[12].Add(new MeshObject(13, "13root.x", device, ThreeDPerms[12]));

				m_toothlist.Add(new MeshGroup(device, 2));
				m_toothlist[13].Add(new MeshObject(14, "14crown.x", device, ThreeDPerms[13]));
				m_toothlist[13].Add(new MeshObject(14, "14root.x", device, ThreeDPerms[13]));

				m_toothlist.Add(new MeshGroup(device, 2));
				m_toothlist[14].Add(new MeshObject(15, "15crown.x", device, ThreeDPerms[14]));
				m_toothlist[14].Add(new MeshObject(15, "15root.x", device, ThreeDPerms[14]));

				m_toothlist.Add(new MeshGroup(device, 2));
				m_toothlist[15].Add(new MeshObject(16, "16crown.x", device, ThreeDPerms[15]));
				m_toothlist[15].Add(new MeshObject(16, "16root.x", device, ThreeDPerms[15]));

				m_toothlist.Add(new MeshGroup(device, 2));
				m_toothlist[16].Add(new MeshObject(17, "17crown.x", device, ThreeDPerms[16]));
				m_toothlist[16].Add(new MeshObject(17, "17root.x", device, ThreeDPerms[16]));

				m_toothlist.Add(new MeshGroup(device, 2));
				m_toothlist[17].Add(new MeshObject(18, "18crown.x", device, ThreeDPerms[17]));
				m_toothlist[17].Add(new MeshObject(18, "18root.x", device, ThreeDPerms[17]));

				m_toothlist.Add(new MeshGroup(device, 2));
				m_toothlist[18].Add(new MeshObject(19, "19crown.x", device, ThreeDPerms[18]));
				m_toothlist[18].Add(new MeshObject(19, "19root.x", device, ThreeDPerms[18]));

				m_toothlist.Add(new MeshGroup(device, 2));
				m_toothlist[19].Add(new MeshObject(20, "20crown.x", device, ThreeDPerms[19]));
				m_toothlist[19].Add(new MeshObject(20, "20root.x", device, ThreeDPerms[19]));

				m_toothlist.Add(new MeshGroup(device, 2));
				m_toothlist[20].Add(new MeshObject(21, "21crown.x", device, ThreeDPerms[20]));
				m_toothlist[20].Add(new MeshObject(21, "21root.x", device, ThreeDPerms[20]));

				m_toothlist.Add(new MeshGroup(device, 2));
				m_toothlist[21].Add(new MeshObject(22, "22crown.x", device, ThreeDPerms[21]));
				m_toothlist[21].Add(new MeshObject(22, "22root.x", device, ThreeDPerms[21]));

				// From here on the blocks are identical in shape to those above; a mismatch
				// between m_toothlist[n] and the group just appended would shift meshes into the
				// wrong tooth.
				m_toothlist.Add(new MeshGroup(device, 2)); 
				m_toothlist[22].Add(new MeshObject(23, "23crown.x", device, ThreeDPerms[22]));
				m_toothlist[22].Add(new MeshObject(23, "23root.x", device, ThreeDPerms[22]));

				m_toothlist.Add(new MeshGroup(device, 2)); 
				m_toothlist[23].Add(new MeshObject(24, "24crown.x", device, ThreeDPerms[23]));
				m_toothlist[23].Add(new MeshObject(24, "24root.x", device, ThreeDPerms[23]));

				m_toothlist.Add(new MeshGroup(device, 2)); 
				m_toothlist[24].Add(new MeshObject(25, "25crown.x", device, ThreeDPerms[24]));
				m_toothlist[24].Add(new MeshObject(25, "25root.x", device, ThreeDPerms[24]));

				m_toothlist.Add(new MeshGroup(device, 2)); 
				m_toothlist[25].Add(new MeshObject(26, "26crown.x", device, ThreeDPerms[25]));
				m_toothlist[25].Add(new MeshObject(26, "26root.x", device, ThreeDPerms[25]));

				m_toothlist.Add(new MeshGroup(device, 2)); 
				m_toothlist[26].Add(new MeshObject(27, "27crown.x", device, ThreeDPerms[26]));
				m_toothlist[26].Add(new MeshObject(27, "27root.x", device, ThreeDPerms[26]));

				m_toothlist.Add(new MeshGroup(device, 2)); 
				m_toothlist[27].Add(new MeshObject(28, "28crown.x", device, ThreeDPerms[27]));
				m_toothlist[27].Add(new MeshObject(28, "28root.x", device, ThreeDPerms[27]));

				m_toothlist.Add(new MeshGroup(device, 2)); 
				m_toothlist[28].Add(new MeshObject(29, "29crown.x", device, ThreeDPerms[28]));
				m_toothlist[28].Add(new MeshObject(29, "29root.x", device, ThreeDPerms[28]));

				m_toothlist.Add(new MeshGroup(device, 2)); 
				m_toothlist[29].Add(new MeshObject(30, "30crown.x", device, ThreeDPerms[29]));
				m_toothlist[29].Add(new MeshObject(30, "30root.x", device, ThreeDPerms[29]));

				m_toothlist.Add(new MeshGroup(device, 2)); 
				m_toothlist[30].Add(new MeshObject(31, "31crown.x", device, ThreeDPerms[30]));
				m_toothlist[30].Add(new MeshObject(31, "31root.x", device, ThreeDPerms[30]));

				// The final ThreeDView block is index 31, tooth 32, reading ThreeDPerms[31]; no
				// branch runs after it, so the method ends with 32 groups added.
				m_toothlist.Add(new MeshGroup(device, 2)); 
				m_toothlist[31].Add(new MeshObject(32, "32crown.x", device, ThreeDPerms[31]));
				m_toothlist[31].Add(new MeshObject(32, "32root.x", device, ThreeDPerms[31]));
			}
		}
	}
}
