<?xml version="1.0" encoding="utf-8"?>
<!-- Plain treatment-case cover page. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" indent="yes"/>
  <xsl:template match="/">
    <html>
      <body>
        <h1>Treatment Plan</h1>
        <p><xsl:value-of select="//PracticeName"/></p>
        <p><xsl:value-of select="//PatientName"/></p>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
