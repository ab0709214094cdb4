<?xml version="1.0" encoding="utf-8"?>
<!-- Answers ITest.Ping2 with the received value and the action it came with (parameter "result"). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:t="http://tempuri.org/">
  <xsl:param name="result" />
  <xsl:template match="/">
    <t:Ping2Response>
      <t:Ping2Result><xsl:value-of select="concat(t:Ping2/t:value, ' - ', $result)" /></t:Ping2Result>
    </t:Ping2Response>
  </xsl:template>
</xsl:stylesheet>
