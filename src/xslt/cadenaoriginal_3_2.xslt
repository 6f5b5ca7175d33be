<?xml version="1.0" encoding="UTF-8"?>
<!--
  Cadena original del CFDI 3.2, en su forma más simple: "||", luego el valor normalizado de cada
  atributo del documento, en orden de documento, seguido de "|", y al final "|". Quedan fuera
  sello, noCertificado, certificado, las declaraciones de espacio de nombres y los atributos xsi
  (schemaLocation). ClsNegSelloCFDi la carga de la carpeta que recibe.
-->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="text" encoding="UTF-8"/>
  <xsl:template match="/">
    <xsl:text>||</xsl:text>
    <xsl:for-each select="//@*[not(name() = 'sello' or name() = 'noCertificado' or name() = 'certificado') and namespace-uri() != 'http://www.w3.org/2001/XMLSchema-instance']">
      <xsl:value-of select="normalize-space(.)"/>
      <xsl:text>|</xsl:text>
    </xsl:for-each>
    <xsl:text>|</xsl:text>
  </xsl:template>
</xsl:stylesheet>
