/*
 * Holds the extra choices a procedure entry can carry besides its teeth: six independent surface
 * flags plus a quadrant, sextant and arch value. Each property is a plain get/set over a private
 * field with no checks, so callers fill it field by field and read it back later.
 */
using Rallato.Common.Mouth;

namespace Rallato.Chart.SelectForms
{
    public class ProcedureAdderAdditionalInfo
    {
        public ProcedureAdderAdditionalInfo()
        {
        }

        /// <summary>
        /// True when any of the six surface flags is set; for example, only Facial set gives true.
        /// Quad, Sextant and Arch are not consulted, so a fresh instance gives false.
        /// </summary>
        public bool IsAtLeastOneSurfaceSelected()
        {
            return (m_mesial || m_occlusal || m_distal || m_lingual || m_facial || m_classFive);
        }

        public bool Mesial
        {
            set { m_mesial = value; }
            get { return m_mesial; }
        }

        public bool Distal
        {
            set { m_distal = value; }
            get { return m_distal; }
        }

        public bool Occlusal
        {
            set { m_occlusal = value; }
            get { return m_occlusal; }
        }

        public bool Lingual
        {
            set { m_lingual = value; }
            get { return m_lingual; }
        }

        public bool Facial
        {
            set { m_facial = value; }
            get { return m_facial; }
        }

        public bool ClassFive
        {
            set { m_classFive = value; }
            get { return m_classFive; }
        }

        public EMouthQuadrant Quad
        {
            get { return m_quad; }
            set { m_quad = value; }
        }

        public EMouthSextant Sextant
        {
            get { return m_sextant; }
            set { m_sextant = value; }
        }

        public EMouthArch Arch
        {
            get { return m_arch; }
            set { m_arch = value; }
        }

        /// <summary>
        /// Every surface flag starts false until its setter is called.
        /// </summary>
        private bool m_mesial = false;
        private bool m_occlusal = false;
        private bool m_distal = false;
        private bool m_lingual = false;
        private bool m_facial = false;
        private bool m_classFive = false;

        /// <summary>
        /// Location values start as their default-constructed value.
        /// </summary>
        private EMouthQuadrant m_quad = new EMouthQuadrant();
        private EMouthSextant m_sextant = new EMouthSextant();
        private EMouthArch m_arch = new EMouthArch();
    }
}
