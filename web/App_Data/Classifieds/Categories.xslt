<?xml version="1.0" encoding="utf-8"?>
<!-- The category tree's XML (Tree/Node with Text and Value) as a categories file -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" indent="yes" encoding="utf-8" />
  <xsl:template match="/Tree">
    <Categories>
      <xsl:apply-templates select="Node" />
    </Categories>
  </xsl:template>
  <xsl:template match="Node">
    <Category ID="{@Value}" Name="{@Text}">
      <xsl:apply-templates select="Node" />
    </Category>
  </xsl:template>
</xsl:stylesheet>
