<?xml version="1.0" encoding="utf-8"?>
<!-- The notification Workflow3 broadcasts; its input is empty. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:template match="/">
    <Notification xmlns="http://www.servicebus.example/schemas/sb/2005/06/servicebus">
      <Source>Workflow3</Source>
    </Notification>
  </xsl:template>
</xsl:stylesheet>
