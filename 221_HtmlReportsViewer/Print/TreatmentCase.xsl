<?xml version="1.0" encoding="utf-8"?>
<!-- Plain treatment-case page: one row per shown procedure. With NeedJavaScriptLibraries its script
     tells the report processor (window.external) to keep every procedure on one page. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" indent="yes"/>
  <xsl:template match="/">
    <xsl:variable name="count" select="count(//Procedures/ProcRec)"/>
    <html>
      <head>
        <xsl:if test="//PrintOptions/NeedJavaScriptLibraries = 'True'">
          <script type="text/javascript">
            window.onload = function () { window.external.GetPageInfoFromJS('[{"From":0,"Till":<xsl:value-of select="$count - 1"/>,"Summary":true,"InsuranceProvider":true}]'); };
          </script>
        </xsl:if>
      </head>
      <body>
        <h2>Treatment Case</h2>
        <table border="1">
          <xsl:for-each select="//Procedures/ProcRec[ShowProc = 'True']">
            <tr><xsl:for-each select="*[local-name() != 'ShowProc']"><td><xsl:value-of select="."/></td></xsl:for-each></tr>
          </xsl:for-each>
        </table>
        <p><xsl:value-of select="//CaseNote/Paragraph"/></p>
        <p>Page <xsl:value-of select="//PrintOptions/PageNumber"/></p>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
