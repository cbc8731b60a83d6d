<?xml version="1.0" encoding="utf-8"?>
<!-- Plain perio report page: practice, patient, exam date and one row per tooth. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" indent="yes"/>
  <xsl:template match="/">
    <html>
      <body>
        <h1>Pocket Depths Only</h1>
        <p><xsl:value-of select="//ReportInfo/Practice/Name"/> - <xsl:value-of select="//ReportInfo/ReportDate"/></p>
        <p>Patient: <xsl:value-of select="//ReportInfo/Patient/Name"/>, exam <xsl:value-of select="//Exam/Date"/></p>
        <table border="1">
          <xsl:for-each select="//Exam/ToothMexilary | //Exam/ToothMandibular">
            <tr><td><xsl:value-of select="position()"/></td><td><xsl:value-of select="local-name()"/></td><td><xsl:value-of select="ToothCode"/></td></tr>
          </xsl:for-each>
        </table>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
